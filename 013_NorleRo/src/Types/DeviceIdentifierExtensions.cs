using NorleRo.Classes;
using NorleRo.Interfaces;

namespace NorleRo.Types;

public static class DeviceIdentifierExtensions
{
	//The device as attached through the given port
	public static HardwareIdentifier AsHardwareDevice(this IDeviceIdentifier self, CommIdentifier comm) => new(self, comm);

	//Stub to allow a predicate on hardware identifiers
	public static Predicate<HardwareIdentifier> IsInBootloaderStub = dev => dev is IHasBootloader bl && bl.IsInBootloader;

	//Tests if device is in bootloader
	public static bool IsInBootloader(this IDeviceIdentifier self)
	{
		// HardwareIdentifier is checked first, so hardware always goes through the predicate, even
		// when it also implements IHasBootloader.
		return self switch
		{
			HardwareIdentifier h => IsInBootloaderStub(h),
			IHasBootloader h => h.IsInBootloader,
			_ => false,
		};
	}

	public static bool IsUndefinedDevice(this IHasDeviceID self)
	{
		if (self is not IDeviceIdentifier i)
		{
			return false;
		}
		return i.IsUndefined();
	}

	public static bool IsUndefined(this IDeviceIdentifier self)
	{
		return self.IsEqual(DeviceIdentifier.UNDEFINED);
	}

	/// <summary>
	/// Tests if type contains information to identify a device
	/// </summary>
	public static bool IsSpecificDevice(this IDeviceIdentifier self)
	{
		// Needs both a type and an ID; either being zero means a pattern rather than a single
		// device.
		return self.DeviceType != DRANOVEXDeviceType.UNDEFINED && self.DeviceID != 0x00;
	}

	public static bool MustConnect(this IDeviceIdentifier self)
	{
		return self.CommType == CommType.UHF || self.CommType == CommType.BLE;
	}

	/// <summary>
	/// Tests if type contains information to identify a device type
	/// </summary>
	public static bool IsSpecificDeviceType(this IDeviceIdentifier self)
	{
		return !self.IsAnyDeviceType();
	}

	public static bool IsAnyDeviceType(this IDeviceIdentifier self)
	{
		return self.DeviceType == DRANOVEXDeviceType.UNDEFINED;
	}

	/// <summary>
	/// Tests if type matches any device
	/// </summary>
	public static bool IsAnyDevice(this IDeviceIdentifier self)
	{
		return self.IsAnyDeviceType() && self.DeviceID == 0x00;
	}

	public static bool IsNewBoard(this IDeviceIdentifier self)
	{
		// A new board reports an ID of all 0xFF bytes, either across the full value or in its low
		// 16 bits, e.g. 0x1234FFFF.
		return self.DeviceID.ToByteArray(Endian.Little).AllFF()
			|| ((ushort)self.DeviceID).ToByteArray(Endian.Little).AllFF();
	}

	public static bool IsUnregistered(this IDeviceIdentifier self)
	{
		return self.DeviceType.IsUndefined();
	}

	public static bool IsRF(this IDeviceIdentifier self)
	{
		return self.CommType == CommType.UHF;
	}

	public static bool IsEqual(this IDeviceIdentifier self, IDeviceIdentifier other)
	{
		// Compares only ID, so identifiers of different classes are equal when their IDs match.
		return self.ID == other.ID;
	}
}
