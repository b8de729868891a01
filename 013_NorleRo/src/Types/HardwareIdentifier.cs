using NorleRo.Interfaces;

namespace NorleRo.Types;

/// <summary>
/// The distinction between hardware and device is working for parent classes, as identifier, pair or keys
/// </summary>
public class HardwareIdentifier : DeviceIdentifier, IEquatable<HardwareIdentifier>
{
	public CommIdentifier CommIdentifier { get; set; } = new CommIdentifier();

	public static HardwareIdentifier UNDEFINED { get; } = new HardwareIdentifier(DeviceIdentifier.UNDEFINED, CommIdentifier.UNDEFINED);

	public HardwareIdentifier(uint deviceID, DRANOVEXDeviceType deviceType, CommType commType, CommIdentifier commIdentifier) : this(new DeviceIdentifier(deviceID, deviceType, commType), commIdentifier)
	{
	}

	public HardwareIdentifier(IDeviceIdentifier other, CommIdentifier commIdentifier) : base(other)
	{
		CommIdentifier = commIdentifier;
	}

	public HardwareIdentifier(HardwareIdentifier other) : this(other, other.CommIdentifier)
	{
	}

	/// <summary>
	/// Compares ID, type and comm serial, but not CommType; a null argument throws.
	/// </summary>
	public bool Equals(HardwareIdentifier other)
	{
		//Pair must match and identifier must match
		bool isEqualIdentifier = CommIdentifier.SerialNumber == other.CommIdentifier.SerialNumber;
		return (DeviceID == other.DeviceID && DeviceType == other.DeviceType) && isEqualIdentifier;
	}

	public override bool Equals(object obj)
	{
		return obj is HardwareIdentifier i ? Equals(i) : false;
	}

	public override string ToString()
	{
		//Base representation of the device
		string result = base.ToString();

		//Append the name of the comm SN
		if (CommType != CommIdentifier.CommType)
		{
			result += " (" + CommIdentifier.SerialNumber.Trim('\0') + ")";
		}
		return result;
	}

	public override int GetHashCode()
	{
		// The hash comes from the base class only, so it does not include the comm serial that
		// Equals compares.
		return base.GetHashCode();
	}
}
