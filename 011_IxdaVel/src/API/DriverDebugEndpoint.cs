using System.Threading.Tasks;
using IxdaVel.Communication;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Tracing;
using NorleRo.Types;

namespace IxdaVel.API;

/// <summary>
/// Runs raw or ad-hoc protocols on a device, bypassing the per-operation endpoint methods.
/// </summary>
public sealed class DriverDebugEndpoint : EndpointExecution
{
    /// <summary>
    /// Creates a <see cref="HardwareFunction"/> that executes the composite protocol 
    /// supplied as a parameter which returns a <see cref="ByteArray"/> on success.
    /// </summary>
    /// <param name="deviceID">Device to interact with</param>
    /// <param name="protocol">Composite protocol to run</param>
    public HardwareFunction<ByteArray> ExecuteProtocol(HardwareIdentifier deviceID, ReadProtocol protocol)
    {
        return execute(deviceID, protocol);
    }

    /// <summary>
    /// Creates a <see cref="HardwareFunction"/> that executes the 
    /// composite <see cref="Protocol"/> specified.
    /// </summary>
    /// <param name="deviceID">Device to execute protocol on</param>
    /// <param name="protocol">Composite protocol to execute</param>
    public HardwareFunction ExecuteProtocol(HardwareIdentifier deviceID, Protocol protocol)
    {
        return execute(deviceID, protocol);
    }

    /// <summary>
    /// Creates an ad-hoc device communication procedure.
    /// </summary>
    /// <param name="device">Device to interact with</param>
    /// <param name="cancelation">Cancelation source to request cancellation</param>
    public HardwareFunction CreateDeviceAccess(HardwareIdentifier device,
        ICancelRequest cancelation, 
        ProtocolDelegate Delegate)
    {

        // The cancelation parameter is not passed on, so cancellation comes from the source given
        // when the returned function is invoked.
        return ExecuteProtocol(device, Delegate.Execute().AsProtocol("Run"));
    }

    public Task<Failable> Run(HardwareIdentifier device, ProtocolDelegate protocolFunction)
    {
        var protocol = protocolFunction.Execute().AsProtocol("Run");
        
        // A fresh event source is created for each call, so a run can't be cancelled by the
        // caller.
        return ExecuteProtocol(
            device, 
            protocol)
            .Invoke(device,IEventSource.Create(""));
    }

    /// <summary>
    /// Creates an ad-hoc device communication procedure, giving the
    /// <see cref="ICommHandle"/> direct access to the communication interface
    /// of the device.
    /// </summary>
    /// <param name="device">Device to communicate with</param>
    /// <param name="withHandle">Async function that takes an open communication handle</param>
    /// <returns>the success result of the attempted communication</returns>
    public Task<Failable> OpenCommunication(HardwareIdentifier device, Func<ICommHandle, Task> withHandle)
    {
        // The handle is disposed once the protocol finishes, so withHandle must finish all its
        // work before its task completes.
        return this.Run(device, async (handle) =>
        {
            await withHandle.Invoke(handle);
            // Returning true marks success; exceptions thrown by withHandle become a failed
            // result.
            return true;
        });
    }
}
