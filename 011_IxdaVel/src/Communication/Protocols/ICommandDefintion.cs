namespace IxdaVel.Communication.Protocols;

/// <summary>
/// Marks a class that defines the byte layouts of a device's commands
/// (TerminalCommandsB, TerminalBootloaderCommandsB).
/// </summary>
public interface ICommandDefintion
{
}
