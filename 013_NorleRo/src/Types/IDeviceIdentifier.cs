/*
 * Identifies a device by type, numeric device ID and communication type, and packs type and device
 * ID into one integer ID. DeviceIdentifier is the mutable implementation; its equality and hash
 * both go through GetID, so CommType takes no part in either. ToString goes through the
 * replaceable static Friendlyfy function. HexString formats an int in hex padded to two, four or
 * eight digits.
 */
using NorleRo.Interfaces;

namespace NorleRo.Types;
public interface IDeviceIdentifier : IDevice
{
    public CommType CommType { get; }
    public static IDeviceIdentifier UNDEFINED => DeviceIdentifier.UNDEFINED;

    /// <summary>
    /// A settable static; replacing it changes ToString for every DeviceIdentifier.
    /// </summary>
    public static Func<IDeviceIdentifier, string> Friendlyfy { get; set; } = (dev) => $"{dev.DeviceType} {dev.DeviceID}";
}

public static class DeviceIdentifierIDGenExtension
{
    /// <summary>
    /// Type occupies the top eight bits and DeviceID is ORed in below. Example: type 2 with
    /// DeviceID 0x15 gives 0x02000015. DeviceID bits at position 24 or above land in the type bits.
    /// </summary>
    public static int GetID(this IDevice self) => (((int)self.DeviceType) << 24) | (int)self.DeviceID;
}

public class DeviceIdentifier : IDeviceIdentifier,IHasID
{
    public static IDeviceIdentifier Create(DRANOVEXDeviceType type, CommType CommType) =>
        new DeviceIdentifier(0, type, CommType);

    /// <summary>
    /// Builds a new instance on every read.
    /// </summary>
    public static IDeviceIdentifier UNDEFINED => Create(DRANOVEXDeviceType.UNDEFINED, CommType.UNDEFINED);

    public virtual int ID => this.GetID();

    public uint DeviceID { get; set; }
    public DRANOVEXDeviceType DeviceType { get; set; }
    public CommType CommType { get; set; }


    public DeviceIdentifier(uint id, DRANOVEXDeviceType type, CommType CommType)
    {
        this.DeviceID = id;
        this.CommType = CommType;
        this.DeviceType = type;
    }

    protected DeviceIdentifier() { }

    public DeviceIdentifier(uint id, CommType CommType) : this(id, DRANOVEXDeviceType.UNDEFINED, CommType)
    {
    }

    public DeviceIdentifier(DRANOVEXDeviceType type, CommType CommType) : this(0, type, CommType)
    {
    }

    public DeviceIdentifier(IDeviceIdentifier identifier) : this(identifier.DeviceID, identifier.DeviceType, identifier.CommType)
    { }

    /// <summary>
    /// Identifiers with the same type and DeviceID are equal even when CommType differs; mutating
    /// either property changes the hash.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is DeviceIdentifier identifier &&
          identifier.GetHashCode() == GetHashCode();
    }

    public override string ToString()=>
        IDeviceIdentifier.Friendlyfy.Invoke(this);

    public override int GetHashCode()
    {
        return this.GetID();
    }


}

public class HexString
{
    private int _value;
    public HexString(int value) => _value = value;
    /// <summary>
    /// Width follows magnitude: 0xAB prints AB, 0x1234 prints 1234, 0x12345 prints 00012345.
    /// Negative values never shift to zero, so they print with eight digits.
    /// </summary>
    public override string ToString() => _value switch
    {
        var val when (val >> 8) == 0 => _value.ToString("X2"),
        var val when (val >> 16) == 0 => _value.ToString("X4"),
        _ => _value.ToString("X8"),
    };
    public static implicit operator int(HexString str) => str._value;
    public static implicit operator HexString(int value) => new(value);
}
