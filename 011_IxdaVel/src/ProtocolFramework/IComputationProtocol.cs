namespace IxdaVel.ProtocolFramework;

/// <summary>
/// Marks a protocol step that only computes on values already at hand and does no I/O on the handle
/// (ProtocolNullAction, the step of a ComputingProtocolAction).
/// </summary>
public interface IComputationProtocol
{
}
