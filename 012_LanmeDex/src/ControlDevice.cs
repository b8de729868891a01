/*
 * Base for the stick devices that reach other devices through a radio channel. Proxy identifiers
 * for those devices carry the stick's own comm identifier, and the stick names itself by type and
 * serial number.
 */
using System.Diagnostics.CodeAnalysis;
using NorleRo.Types;


namespace LanmeDex;

public abstract class ControlDevice : DRANOVEXDevice
{
    public virtual HardwareIdentifier GetProxyIdentifier(IDeviceIdentifier device)
    {
        // The target keeps its own identity, but the link goes through this stick's comm
        // identifier.
        return new HardwareIdentifier(other: device, commIdentifier: this.CommIdentifier);
    }

    public ControlDevice(HardwareIdentifier deviceID, SoftwareIdentifier softwareID) : base(deviceID: deviceID, softwareID: softwareID)
    {
    }

    public override string ToString()
    {
        return this.DeviceType.FriendlyName() + " " + CommIdentifier.SerialNumber;
    }
}
