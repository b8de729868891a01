/*
 * A control device that overrides the device type taken from its software identifier with
 * RF_Remote_Stick.
 */
using System.Diagnostics.CodeAnalysis;
using NorleRo.Types;


namespace LanmeDex;

public class RFRemoteStick : ControlDevice
{
    public RFRemoteStick(HardwareIdentifier deviceID, SoftwareIdentifier softwareID) : base(deviceID, softwareID)
    {
        this.DeviceType = DRANOVEXDeviceType.RF_Remote_Stick;
    }
}
