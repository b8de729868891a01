/*
 * Turns hardware requests into deferred HardwareFunction objects. ConnectDevice opens a USB
 * connection and closes it again to learn which device answers. The protected execute helpers look
 * up the device's protocol set in Protocols, pass it to a selector supplied by the caller, and
 * hand the resulting protocol to the shared static Execution. A request that cannot be served
 * returns a function that fails with NotSupportedException when it runs, rather than throwing at
 * once.
 */
using IxdaVel.Communication.Protocols;
using IxdaVel.Communication.Protocols.USB;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;

using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.Tracing;
using NorleRo.Types;

namespace IxdaVel.Communication;

public class EndpointExecution
{
    public HardwareFunction<HardwareIdentifier> ConnectDevice
        (HardwareIdentifier deviceID)
    {
        // Every comm type other than USB gets a deferred NotSupportedException.
        if (deviceID.CommType is not CommType.USB)
        {
            return notSupported<HardwareIdentifier>(deviceID, "Connect");
        }

        Func<IEventSource, Task<Failable<HardwareIdentifier>>> call = cancel => Task.Run<Failable<HardwareIdentifier>>(async () =>
                {
                    // The event source passed into the HardwareFunction is forwarded to Connect as
                    // its cancellation source.
                    Failable<ICommHandle> handleResult = await DriverLibraryRuntime.Controller.Connect(deviceID, cancel);
                    if (handleResult.Success)
                    {
                        // The handle stays open for 50 ms before it is disposed; the connection is
                        // used only to learn the device identity.
                        await Task.Delay(50);
                        handleResult.Value.Dispose();
                        // When the handle reports no identity, the requested identifier is
                        // returned unchanged.
                        if (handleResult.Value.ConnectedDevice.IsUndefined())
                        {
                            return deviceID;
                        }

                        return handleResult.Value.ConnectedDevice;
                    }

                    return handleResult.Exception;
                });

        return new((_, cancel) => call.Invoke(cancel));
    }

    /// <summary>
    /// Wraps the failure in a completed task, so the caller sees it only when the function is
    /// invoked.
    /// </summary>
    protected HardwareFunction<TResult> notSupported<TResult>(HardwareIdentifier deviceID, string action)
        => new((_, _) => Task.FromResult<Failable<TResult>>(new NotSupportedException($"{action} is not supported for {deviceID} Comm")));

    protected HardwareFunction notSupported(HardwareIdentifier deviceID, string action)
        => new((_, _) => Task.FromResult<Failable>(new NotSupportedException($"{action} is not supported for {deviceID} Comm")));

    protected HardwareFunction<ByteArray> execute(HardwareIdentifier hardware, ReadProtocol protocol)
        => Execution.Execute(protocol);

    protected HardwareFunction execute(HardwareIdentifier deviceID, Protocol protocol)
        => Execution.Execute(protocol);

    protected HardwareFunction<ByteArray> execute<TProtocol>(HardwareIdentifier deviceID, Func<TProtocol, ReadProtocol> withProtocol, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        where TProtocol : IHasProtocols
    {
        // CallerMemberName fills in caller, so the exception message names the public method that
        // made the request.
        if (!Protocols.TryGetProtocol(deviceID, out TProtocol protocol))
        {
            return notSupported<ByteArray>(deviceID, caller);
        }

        return execute(deviceID, withProtocol(protocol));
    }

    protected HardwareFunction execute<TProtocol>(HardwareIdentifier deviceID, Func<TProtocol, Protocol> withProtocol, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        where TProtocol : IHasProtocols
    {
        if (!Protocols.TryGetProtocol(deviceID, out TProtocol protocol))
        {
            return notSupported(deviceID, caller);
        }

        return execute(deviceID, withProtocol(protocol));
    }

    /// <summary>
    /// The init accessor lets a caller supply a different protocol set at construction. The default
    /// holds five protocol families.
    /// </summary>
    public ProtocolManager Protocols { get; init; } = new ProtocolManager
        ([
            new TerminalProtocols(),
            new USBProtocols(),
            new RFProtcols(),
            new FTDIProtocols(),
            new BluetoothProtocols()
        ]);

    /// <summary>
    /// Static, so every EndpointExecution instance shares one executor. The internal setter lets
    /// code in this assembly replace it.
    /// </summary>
    public static IxdaVel.Communication.Classes.ProtocolExecution Execution { get; internal set; } = new();
}
