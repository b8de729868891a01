using DallaDex.Processing;
using IxdaVel.Communication;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.SystemClasses;
using NorleRo.Types;

namespace HandheldUpdateApp.Classes
{
	/// <summary>
	/// Provides information on whether certain device supports a specific feature.
	/// Use <see cref="OldCasing(TerminalDevice)" /> to see if the device uses old DID case (not 16).
	/// Use <see cref="HasFirmwareBug(LanmeDex.DRANOVEXDevice)"/> to see if the device's firmware is running a bugged version.
	/// </summary>
	public static class TerminalQuery
	{
		/// <summary>
		/// Determines whether this device uses the old DID case (not 16) and thus needs another write command.
		/// </summary>
		/// <param name="device">Device to query</param>
		/// <returns>TRUE if device uses old casing</returns>
		public static bool OldCasing(TerminalDevice device)
		{
			// Same mapping as the extension OldCasing; keep the two in step when adding PCB types.
			return device.PCBType switch
			{
				TypePCB.HHTV7 => false,
				TypePCB.RTV7 => false,
				_ => true
			};
		}

		/// <summary>
		/// Determines whether the device's firmware has the release bug.
		/// Method will also return false if the device is an RT, since it always has did's on 16.
		/// </summary>
		/// <param name="device">Device to query</param>
		/// <returns>TRUE if device firmware contains the bug</returns>
		public static bool HasFirmwareBug(this DRANOVEXDevice device)
		{
			// RT does not have a firmware version, but since it also always writes on 16 we should say it has no bug by always returning false.
			if (device.DeviceType == DRANOVEXDeviceType.Release_Transmitter)
				return false;

			// Transmitters return false above, before this version lookup.
			var version = device.SoftwareIdentifier.FirmwareVersion;

			// A missing or invalid version counts as bugged, so unreadable or bootloader-only
			// devices are treated as needing an update.
			if (version is null || !version.IsValid)
				return true;

			// Inclusive bound: V10.0 itself is bugged, and anything above it is not.
			if (version.UseComparer("<=", buggedTerminalVersion))
				return true;

			return false;
		}

		private static VersionNumber buggedTerminalVersion = "V10.0";
	}
}
