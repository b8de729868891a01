/*
 * Classifies device identifiers by type and comm channel, and gives a control device a proxy
 * identifier for a bare device ID.
 */
using NorleRo.Types;

namespace LanmeDex;

public static class DeviceIdentifierExtensions
{
    private static List<DRANOVEXDeviceType> controlDevices = new List<DRANOVEXDeviceType>()
    {
        DRANOVEXDeviceType.RF_Remote_Stick, DRANOVEXDeviceType.BLE_Base
    };

    public static HardwareIdentifier GetProxyIdentifier(this ControlDevice self, uint deviceID)
    {
        // The stick's class picks the channel: BLE for BLE_Stick, UHF for RFRemoteStick, UNDEFINED
        // otherwise; the target's own type stays UNDEFINED.
        var type = self switch
        {
            BLE_Stick _ => CommType.BLE,
            RFRemoteStick _ => CommType.UHF,
            _ => CommType.UNDEFINED
        };
        return self.GetProxyIdentifier(new DeviceIdentifier(deviceID, DRANOVEXDeviceType.UNDEFINED, type));
    }

    public static bool IsProxyDevice(this IDeviceIdentifier self)
    {
        return self.CommType == CommType.UHF || self.CommType == CommType.BLE;
    }

    public static bool IsCollarDevice(this IDeviceIdentifier self)
    {
        // Collar is the fallback: any type that is neither a control type nor a terminal type
        // counts, UNDEFINED included.
        return !self.IsControlDevice() && !self.IsTerminalDevice();
    }

    public static bool IsControlDevice(this IDeviceIdentifier self)
    {
        return controlDevices.Contains(self.DeviceType);
    }

    public static bool IsTerminalDevice(this IDeviceIdentifier self)
    {
        return self.DeviceType is DRANOVEXDeviceType.Handheld_Terminal or DRANOVEXDeviceType.Release_Transmitter;
    }
}
