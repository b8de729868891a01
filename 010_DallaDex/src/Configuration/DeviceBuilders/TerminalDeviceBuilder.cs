/*
 * Identifies terminal collars, downloads their collar list into a TerminalDevice, and decodes that
 * list's 5-byte elements into terminal collar identifiers with the Terminal comm type.
 */
using System.Collections.Generic;
using System.Linq;
using DallaDex.Communication;
using LanmeDex;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders
{
	public class TerminalDeviceBuilder
		: TelemetryDeviceBuilder,
		ICollarListBuilder
	{
		/// <summary>
		/// Each list element is 5 bytes, but the decoder reads only the first four as the serial.
		/// The fifth byte is skipped.
		/// </summary>
		public int CollarElementLength => 5; 
		public static IDeviceIdentifier CreateNewCollar(int deviceID) => new DeviceIdentifier((uint)deviceID, DRANOVEXDeviceType.TerminalCollar, CommType.Terminal);

		public override bool CanBuild(HardwareIdentifier driverID) =>
			driverID.DeviceType == DRANOVEXDeviceType.TerminalCollar;

		public IDeviceIdentifier ConvertToIdentifier(ByteArray part) => convertToIdentifier(part);


		protected override Failable<LanmeDex.DRANOVEXDevice> furtherConfiguration(LanmeDex.DRANOVEXDevice device)
		{
			Serilog.Log.Information($"Download Collar List for {device.GetAugmentedDescription()}");
			// The download result goes to SetCollarList without a success check, unlike the
			// release transmitter path.
			var readDataTask  =_call(comm.GetDeviceList(device.HardwareID));

			var dev = new TerminalDevice(device.HardwareID, device.SoftwareID);
			dev.SetCollarList(readDataTask);
			return dev;
		}


		IDeviceIdentifier convertToIdentifier(ByteArray data)
		{
			// The serial is little-endian, so bytes 2A 00 00 00 give serial 42.
			int deviceSN = data
				.Take(4)
				.ToByteArray()
				.ToInt(Endian.Little);

			return CreateNewCollar(deviceSN);
		}
	}
}
