using NorleRo.Attributes;
using NorleRo.EnumHelpers;
using NorleRo.Interfaces;
using NorleRo.Reflexion;

namespace NorleRo.Types;

public static class DeviceNamingExtensions
{

	public static string SearchDeviceString(this IDeviceIdentifier self)
	{
		// Fully identified devices use their friendly name; otherwise the text falls back to comm
		// type, then device type, then ID.
		switch (self)
		{
			//Full defined device
			case IDeviceIdentifier d when d.IsSpecificDevice():
				{
					return self.FriendlyName();
				}

		}
		if (self.IsUndefinedDevice())
		{
			return $"{self.CommType} Device";
		}
		else if (self.DeviceType != DRANOVEXDeviceType.UNDEFINED)
		{
			return $"{self.DeviceType} ({self.CommType})";
		}
		return $"{self.DeviceID} ({self.CommType})";
	}
	public static string FriendlySearchName(this IDeviceIdentifier self, bool usePreposition = true)
	{
		string Format(string prep, string value) => usePreposition ? prep + " " + value : value;
		switch (self)
		{
			//Full defined device
			case IDeviceIdentifier d when d.IsSpecificDevice():
				{
					return Format("for", self.FriendlyName());
				}
			//Matches type, not device
			case IDeviceIdentifier d when d.IsSpecificDeviceType():
				{
					return Format("a", self.DeviceType.FriendlyName());
				}
		}
		return self.FriendlyName();
	}

	//Overloads for printing device info
	public static string FriendlyName(this IDeviceIdentifier self)
		=> self.friendlyName(false, true, false);

	/// <summary>
	/// Passing skipID has no effect here, because friendlyName reads skipID nowhere.
	/// </summary>
	public static string FriendlyName(this IDeviceIdentifier self, bool skipID = false)
		=> self.friendlyName(false, false, skipID);

	public static string HexName(this IDeviceIdentifier self)
		=> self.friendlyName(true, false, false);

	//Yea, this is just a default call to generate the strings
	static string friendlyName(this IDeviceIdentifier self, bool useHex, bool printHardware, bool skipID)
	{
		// The undefined check runs first, so an undefined identifier is never reported as a new
		// board.
		if (self.IsUndefined()) return "Undefined Device";

		//Get the ID
		string idstring = "";

		if (self.IsNewBoard()) idstring = "[New Board]";
		else if (self.DeviceID != 0)
		{
			// FTDI hardware is named by its adapter's serial number rather than by its device ID.
			if (self is HardwareIdentifier hw && hw.CommType == CommType.FTDI)
			{
				idstring = hw.CommIdentifier.SerialNumber;
			}
			else
			{
				// X5 pads to five hex digits, e.g. ID 4660 gives "0x01234".
				idstring = useHex ? $"0x{self.DeviceID:X5}" : $"{self.DeviceID}";
			}
		}

		//Get the device Name
		string type = self is IHasName n ? n.Name : self.DeviceType.FriendlyName();

		// The "[BL]" prefix is added for hardware only; other bootloader identifiers keep a plain
		// name.
		if (self is HardwareIdentifier h && h.IsInBootloader())
		{
			type = "[BL] " + type;
		}

		//If short name is an empty string, do not insert a space on the left
		return idstring != "" ? type + " " + idstring : type ?? "";
	}


	public static string FriendlyName(this DRANOVEXDeviceType self)
	{
		//Default return with no parameters
		//Try to get the user-friendly name of the enum
		var displayAttribute = self.GetEnumAttr<DisplayAttribute, DRANOVEXDeviceType>();
		return displayAttribute != null
			? displayAttribute.Name
			: Enums.GetName<DRANOVEXDeviceType>(self);
	}
}
