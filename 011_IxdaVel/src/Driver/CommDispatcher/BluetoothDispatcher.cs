using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Driver.CommHandles;
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Driver.CommDispatcher;

public class BluetoothDispatcher : ICommDispatcher
{
    private readonly ICommDispatcher parentDispatcher;

    public BluetoothDispatcher(ICommDispatcher driver)
    {
        parentDispatcher = driver;
    }

    public async Task<Failable<ICommHandle>> CreateCommHandle(HardwareIdentifier device, ICancelRequest cancel)
    {
        // A Bluetooth connection needs a concrete device to address, so wildcard identifiers are
        // rejected before opening the parent link.
        if ( !device.IsSpecificDevice() )
        {
            return new DeviceConnectException($"Connecting Bluetooth devices requires a specific device ({device})");
        }

        var result = await parentDispatcher.CreateCommHandle(device, cancel);
        if ( result.Failed )
        {
            return result;
        }

        // If the device already has a live BLE connection, the new handle reuses it instead of
        // connecting again.
        if ( ConnectedBLEHandle.IsConnected(device, out var maybeHandle) )
        {
            return new ConnectedBLEHandle(result.Value, device);
        }

        // Do not connect to the GAP endpoint more than once.

        if ( maybeHandle )
        {
            var request = await ConnectedBLEHandle.Protocols.Disconnect(maybeHandle.Value).Execute(result.Value);

            // 64 == TIMEOUT.
            // 523 == BLE Connection reset
            // 1048596 == cannot complete
            if ( request.Failed )
            {
                Log.Debug($"Disconnect FAIL. Code: {request.Exception.Message}");
            }

            // This is a bit icky, but the BLE service will throw an error
            // if you try to connect than more than once/second (maybe)
            await Task.Delay(100);
        }

        var connect = await ConnectedBLEHandle.Connect(result.Value, device, cancel);
        // On connect failure the parent handle is disposed so the underlying link is released for
        // other callers.
        if ( connect.Failed )
        {
            result.Value.Dispose();
        }
        return connect;
    }
}
