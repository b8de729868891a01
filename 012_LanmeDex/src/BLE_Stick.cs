/*
 * A control device that overrides the device type taken from its software identifier with
 * BLE_Base.
 */
using System.Diagnostics.CodeAnalysis;
using NorleRo.Types;


namespace LanmeDex;

public class BLE_Stick : ControlDevice
{
    public BLE_Stick(HardwareIdentifier deviceID, SoftwareIdentifier softwareID) : base(deviceID, softwareID)
    {
        this.DeviceType = DRANOVEXDeviceType.BLE_Base;
    }
}
