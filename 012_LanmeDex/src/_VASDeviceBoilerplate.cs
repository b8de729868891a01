/*
 * Gives a device class its ID, device ID, device type, comm type and name by forwarding each to
 * the identifier a subclass supplies. ToString returns the friendly name.
 */
using NorleRo.Interfaces;
using NorleRo.Types;

namespace LanmeDex;

/// <summary>
/// Abstract base class that defines boilerplate <see cref="IDeviceIdentifier"/> functionality
/// </summary>
public abstract class _VASDeviceBoilerplate : IEntry, IDeviceIdentifier
{
    protected abstract IDeviceIdentifier deviceIdentifier { get; }
    public int ID => deviceIdentifier.ID;

    public uint DeviceID => deviceIdentifier.DeviceID;

    public DRANOVEXDeviceType DeviceType => deviceIdentifier.DeviceType;

    public CommType CommType => deviceIdentifier.CommType;

    public string Name => deviceIdentifier.FriendlyName();

    public override string ToString() => Name;
}
