/*
 * Wraps a base communication handle for one connected Bluetooth LE device and keeps a static,
 * process-wide record of which devices are active or disconnected. Connect runs the connect
 * protocol first and only then creates the handle and flags it active. Every call through invoke
 * watches for disconnect errors. On one it flags the device disconnected, reconnects on the same
 * base handle and retries the call once, flagging the device active again if the retried result
 * succeeds.
 */
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.API;
using NorleRo.Classes;
using NorleRo.Generics;

using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Driver.CommHandles;

public sealed class ConnectedBLEHandle(ICommHandle handle, HardwareIdentifier connectedDevice) : ActivityHandle(handle, connectedDevice), IBLEProxyHandle
{
    private static BLEHandleActivity activity = new BLEHandleActivity();

    /// <summary>
    /// Answers from the shared activity record. It may also return a device that must be
    /// disconnected first.
    /// </summary>
    public static bool IsConnected(HardwareIdentifier handle, out Optional<HardwareIdentifier> MustDisconnect) =>
        activity.IsStillConnected(handle, out MustDisconnect);

    public static bool IsConnected(HardwareIdentifier handle) =>
        IsConnected(handle, out var _);

    /// <summary>
    /// The device is flagged disconnected only when the protocol succeeds. A failed result is
    /// returned unchanged and the record stays as it was.
    /// </summary>
    public static async Task<Failable> Disconnect(ICommHandle BaseHandle, HardwareIdentifier Device, ICancelRequest _)
    {
        var disconnected = await Protocols.Disconnect(Device).Execute(BaseHandle);

        if (disconnected.Success)
        {
            activity.FlagDisconnected(Device);
        }

        return disconnected;
    }

    public static async Task<Failable<ICommHandle>> Connect(ICommHandle BaseHandle, HardwareIdentifier Device, ICancelRequest _)
    {
        // Devices that are not specific are rejected before any protocol traffic is sent.
        if (!Device.IsSpecificDevice()) return DeviceConnectException.BLE.UnspecificDevice(Device);

        var connected = await Protocols.Connect(Device).Execute(BaseHandle);

        // The protocol's exception is kept as the inner cause.
        if (connected.Failed) return new DeviceConnectException.BLE($"Could not not connect to {Device}", connected.Exception);

        var connectedHandle = new ConnectedBLEHandle(BaseHandle, Device);
        connectedHandle.FlagActive();
        return connectedHandle;
    }

    public static BLEConnectProtocols Protocols { get; } = new();

    public override void FlagActive()
    {
        activity.FlagActive(ConnectedDevice);
    }

    protected override void OnError(Exception error)
    {
        if (BluetoothExceptions.IsDisconnectedError(error))
        {
            activity.FlagDisconnected(ConnectedDevice);
        }
    }

    /// <summary>
    /// On the first attempt the caller's error handler is replaced by the disconnect check. The
    /// caller's handler is passed on only to the retry.
    /// </summary>
    protected override async Task<TResult> invoke<TResult>(Getter<Task<TResult>> function, Action<Exception> _)
    {
        var disconnectError = false;

        var result = await base.invoke(
            function,
            err => disconnectError = BluetoothExceptions.IsDisconnectedError(err)
        );

        if (!disconnectError) return result;

        activity.FlagDisconnected(ConnectedDevice);

        // Only one reconnect and one retry are tried. If reconnecting fails, the first failed
        // result is returned.
        if (await TryReconnect())
        {
            result = await base.invoke(function, _);
        }

        // The device is flagged active again only when the result is a successful Failable. Other
        // result types leave it flagged disconnected.
        if (result is Failable f && f.Success)
        {
            activity.FlagActive(ConnectedDevice);
        }

        return result;
    }

    private async Task<bool> TryReconnect()
    {
        // A closed base handle is never reconnected. The protocol result converts to bool.
        if (!IsOpen) return false;

        return await Protocols.Connect(ConnectedDevice).Execute(handle);
    }
}
