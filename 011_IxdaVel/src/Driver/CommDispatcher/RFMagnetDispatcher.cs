/*
 * Wraps a handle from the parent dispatcher in a ConnectedRFHandle after checking which device
 * answers on it. Unless a ConnectedRFHandle reports itself still connected, ConnectToDevice
 * (overridable, by default FTDIConnect) queries the device and IsExpectedDevice compares it with
 * the request. A mismatch or a connection error disposes the parent handle and returns an error.
 */
using IxdaVel.Communication;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Driver.Classes;
using IxdaVel.Driver.CommHandles;
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Driver.CommDispatcher;

public class RFMagnetDispatcher : ICommDispatcher
{
    private ICommDispatcher parentDispatcher;
    /// <summary>
    /// Static, so one recognizer serves every dispatcher instance.
    /// </summary>
    private static DeviceAliasHardwareRecognizer recognizer = new DeviceAliasHardwareRecognizer();

    public RFMagnetDispatcher(ICommDispatcher commHandler)
    {
        parentDispatcher = commHandler;
    }

    public async Task<Failable<ICommHandle>> CreateCommHandle(HardwareIdentifier deviceIdentifier , ICancelRequest cancellation)
    {
        var result = await parentDispatcher.CreateCommHandle(deviceIdentifier, cancellation);

        if ( result.Failed ) return result.Exception;

        return await ConfigMagnetHandle(result.Value, deviceIdentifier, cancellation);
    }

    private async Task<Failable<ICommHandle>> ConfigMagnetHandle( ICommHandle baseHandle, HardwareIdentifier identifier, ICancelRequest cancel )
    {
        // While a connection is reported as still live, the device check is skipped and the handle
        // is wrapped with the requested identifier as given.
        if ( ConnectedRFHandle.IsStillConnected() )
            return CreateRFHandle(baseHandle, identifier);

        
        
        var connectedDevice = await ConnectToDevice(baseHandle, identifier, cancel);

        if ( connectedDevice.Success  && IsExpectedDevice(connectedDevice.Value, identifier ) )
        {
            // A non-specific request is narrowed to the identifier of the device actually reached,
            // so the resulting handle names a concrete device.
            if ( identifier.IsSpecificDevice() == false )
                identifier = connectedDevice.Value;

            return CreateRFHandle(baseHandle, identifier);
        }

        baseHandle.Dispose();
        // Reaching here after a successful connection means the device did not match, which gets
        // its own error; a failed connection returns its own exception.
        if (!connectedDevice.IsFalse(out var exception))
        {
            return new DeviceDriverException($"Wrong Device Connected. Expected {identifier}, received {connectedDevice.Value}");
        }

        return exception;
    }

    private bool IsExpectedDevice( HardwareIdentifier handleIdentifier, HardwareIdentifier deviceIdentifier )
    {
        // A device in its bootloader is accepted on a matching DeviceID alone; all other cases go
        // to the recognizer.
        if ( handleIdentifier is IHasBootloader hasBoot &&
            hasBoot.IsInBootloader &&
            handleIdentifier.DeviceID == deviceIdentifier.DeviceID ) 
            return true;

        return recognizer.CheckIfSameDevice( handleIdentifier, deviceIdentifier );
    }


    private ConnectedRFHandle CreateRFHandle( ICommHandle baseHandle, HardwareIdentifier identifier )
    {
        return new ConnectedRFHandle( baseHandle, identifier );
    }

    protected virtual Task<Failable<HardwareIdentifier>> ConnectToDevice(ICommHandle handle, HardwareIdentifier hardwareIdentifier, ICancelRequest cancellation)
    {
        return FTDIConnect
            .ConnectToDevice( handle,
                hardwareIdentifier,
                cancellation );
    }
}
