using NorleRo.Types;
using NorleRo.Interfaces;
using NorleRo.Generics;
using NorleRo.Extensions;

namespace IxdaVel.Driver.CommHandles;

/// <summary>
/// Marks a Bluetooth connection failure with the Error code.
/// </summary>
public class BluetoothException : Communication.ErrorHandling.DeviceConnectException
{
    public BluetoothException(string message) : base(message, Code.Error)
    {
    }
}

public static class BluetoothExceptions
{
    /// <summary>
    /// Unwraps ProtocolException chains to the innermost cause; a wrapper with no inner exception
    /// counts as not disconnected.
    /// </summary>
    public static bool IsDisconnectedError(Exception ex)
    {
        switch (ex)
        {
            case ProtocolFramework.ProtocolException when ex.InnerException is null:
                return false;
            case ProtocolFramework.ProtocolException:
                return IsDisconnectedError(ex.InnerException);
            // A BluetoothException on its own does not count as a disconnect; it falls through to
            // false.
            case BluetoothException:
                break;
            case Communication.ErrorHandling.ResponseCodeException resException: 
                switch (resException.Code)
                {
                    // Only these three response codes count as a lost connection; any other code
                    // returns false.
                    case 9:
                    case 61:
                    case 19:
                        return true;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Same unwrapping as IsDisconnectedError, but only response code 17 counts as device not
    /// found.
    /// </summary>
    public static bool IsDeviceNotFoundException(Exception ex)
    {
        switch (ex)
        {
            case ProtocolFramework.ProtocolException when ex.InnerException is null:
                return false;
            case ProtocolFramework.ProtocolException:
                return IsDeviceNotFoundException(ex.InnerException);
            case Communication.ErrorHandling.ResponseCodeException resException:
                switch (resException.Code)
                {
                    case 17: return true;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
        return false;
    }
}


/// <summary>
/// Tracks the last active device for each port serial number, since only one device may hold a
/// shared port at a time.
/// </summary>
public class BLEHandleActivity
{
    Dictionary<string, Timed<HardwareIdentifier>> connectedCache = new();
    
    //gracetime during which inactivity is allowed before a disconnect is necessary.
    static readonly TimeSpan KEEP_ALIVE_TIME = TimeSpan.FromSeconds(5);
    
    /// <summary>
    /// Determine if a device shuold attempt to connect, before device<br/>If the result,mustDisconenct is not empty, this device must disconnect first, as only one device may connect at a time./>
    /// </summary>
    /// <param name="mustDisconnect">Another device ID, which also used the port.</param>
    /// <returns>Is this device still the device which is connected count as connected.</returns>
    public bool IsStillConnected(HardwareIdentifier device,out Optional<HardwareIdentifier> mustDisconnect)
    {
        mustDisconnect = new();

        // An entry older than KEEP_ALIVE_TIME counts as gone, so any device may connect without
        // disconnecting the previous one.
        if (connectedCache.TryGetValue(device.CommIdentifier.SerialNumber,out var activeDevice) && activeDevice.IsMoreRecentThan(KEEP_ALIVE_TIME))
        {
            // A different recent device owns the port; the caller must disconnect it first.
            if (device.DeviceID != activeDevice.Value.DeviceID)
            {
                mustDisconnect = activeDevice.Value;
                return false;
            }
            else
            {
                return true;
            }
        }


        return false;
    }

    public void FlagDisconnected(HardwareIdentifier device)
    {
        // Removal is keyed by port serial number, so it clears the entry even if another device on
        // that port set it.
        connectedCache.TryRemove(device.CommIdentifier.SerialNumber);
    }

    /// <summary>
    /// Refreshes the timestamp and takes over the port entry, replacing any other device on the
    /// same serial number.
    /// </summary>
    public void FlagActive(HardwareIdentifier device) => 
        connectedCache.AddOrUpdate(device.CommIdentifier.SerialNumber, device);
}
