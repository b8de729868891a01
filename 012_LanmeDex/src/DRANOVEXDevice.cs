using System.Diagnostics.CodeAnalysis;
using NorleRo.Formatters;
using NorleRo.Types;


namespace LanmeDex;

public class DRANOVEXDevice : HardwareIdentifier
{
    /// <summary>
    /// Shared placeholder with ID 0 and UNDEFINED types, for use where no real device exists.
    /// </summary>
    public static DRANOVEXDevice UNDEFINED { get; } = Mock(DRANOVEXDeviceType.UNDEFINED, CommType.UNDEFINED);

    public static DRANOVEXDevice Mock(DRANOVEXDeviceType type, CommType commType) => new DRANOVEXDevice(new HardwareIdentifier(0, type, commType: commType, new CommIdentifier()), new SoftwareIdentifier());
    
    public DRANOVEXDevice(DRANOVEXDevice device) : this(device, device.SoftwareIdentifier)
    {
    }

    public SoftwareIdentifier SoftwareIdentifier { get; set; } = new SoftwareIdentifier();
    /// <summary>
    /// The device is its own hardware identity; the callers read it and the software identity under these names.
    /// </summary>
    public HardwareIdentifier HardwareID => this;
    public SoftwareIdentifier SoftwareID => SoftwareIdentifier;
    public DRANOVEXDevice(HardwareIdentifier deviceID) : base(deviceID)
    {
    }

    /// <summary>
    /// Device type and ID come from the software identifier and override what deviceID carried.
    /// </summary>
    public DRANOVEXDevice(HardwareIdentifier deviceID, SoftwareIdentifier softwareID) : base(deviceID)
    {
        this.SoftwareIdentifier = softwareID;
        this.DeviceType = this.SoftwareIdentifier.PCB.DeviceType;
        this.DeviceID = this.SoftwareIdentifier.DeviceID;
    }

    /// <summary>
    /// Equality uses only the hardware identity; the software identifier is ignored.
    /// </summary>
    public bool Equals([AllowNull] DRANOVEXDevice other)
    {
        return base.Equals(other);
    }

    public override string ToString()
    {
        return this.FriendlyName();
    }

    /// <summary>
    /// The device's name with what its software identifier reports (firmware and PCB version).
    /// </summary>
    public string GetAugmentedDescription() => $"{this} ({SoftwareIdentifier})";
}
