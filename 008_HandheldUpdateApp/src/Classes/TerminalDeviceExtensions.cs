namespace HandheldUpdateApp.Classes
{
	public static class TerminalDeviceExtensions
	{
		/// <summary>
		/// Method to determine whether this device uses old case when returning DID and it's name
		/// </summary>
		/// <returns>TRUE if old case. FALSE if new case</returns>
		public static bool OldCasing(this TerminalDevice self)
		{
			// Every PCB type except the V7 handheld and V7 transmitter, including unknown, counts
			// as old casing.
			return self.PCBType switch
			{
				TypePCB.HHTV7 => false,
				TypePCB.RTV7 => false,
				_ => true
			};
		}

		/// <summary>
		/// Normalizes terminal device name as a string
		/// </summary>
		/// <returns>Formatted string name if available and device toString if not</returns>
		public static string TerminalPCBName(this TerminalDevice self)
		{
			// The unknown case formats the device itself, which goes through the overridden
			// ToString.
			return self.PCBType switch
			{
				TypePCB.HHTV7 => "Handheld Terminal V7",
				TypePCB.HHTV6 => "Handheld Terminal V6",
				TypePCB.HHTV6_Serial => "Handheld Terminal 2013 V6",
				TypePCB.RTV7 => "Release Transmitter V7",
				TypePCB.RTV6 => "Release Transmitter V6",
				_ => $"{self}"

			};
		}

		/// <summary>
		/// Matches TerminalPCBName except for the transmitters, which carry a "Drop Off" prefix.
		/// </summary>
		public static string WebsitePackageName(this TerminalDevice self)
		{
			return self.PCBType switch
			{
				TypePCB.HHTV7 => "Handheld Terminal V7",
				TypePCB.HHTV6 => "Handheld Terminal V6",
				TypePCB.HHTV6_Serial => "Handheld Terminal 2013 V6",
				TypePCB.RTV7 => "Drop Off Release Transmitter V7",
				TypePCB.RTV6 => "Drop Off Release Transmitter V6",
				_ => $"{self}"
			};
		}
	}
}
