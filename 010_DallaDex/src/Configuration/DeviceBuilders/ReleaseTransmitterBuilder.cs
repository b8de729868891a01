/*
 * Identifies release transmitters and falls back to a bootloader connection when the normal
 * identification read fails. It then downloads the transmitter's collar list. It also decodes that
 * list's 6-byte elements into UHF device identifiers for CollarListBuilder.
 */
using System.Collections.Generic;
using System.Linq; 
using DallaDex.Communication;
using LanmeDex;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders
{ 
	public class ReleaseTransmitterBuilder
		: TelemetryDeviceBuilder,
		ICollarListBuilder
	{
		public int CollarElementLength => 6; 

		public override bool CanBuild(HardwareIdentifier driverID) =>
			driverID.DeviceType == DRANOVEXDeviceType.Release_Transmitter;

		protected override (bool overrideCurrentBehavior, Failable<LanmeDex.DRANOVEXDevice>) ErrorHandler(HardwareIdentifier driver)
			=> tryBootloader(driver);

		/// <summary>
		/// Retries identification with the RF base station bootloader comm type on the same comm
		/// identifier. The retry does not call ErrorHandler again. A failed retry returns (false,
		/// build), so the original read failure is kept.
		/// </summary>
		private (bool overrideCurrentBehavior, Failable<LanmeDex.DRANOVEXDevice>) tryBootloader(HardwareIdentifier driver)
		{
			var bootLoader = new DeviceIdentifier( driver ){
				 CommType = CommType.RF_Base_Station_Bootloader};
			var bootLoaderHardware = bootLoader.AsHardwareDevice(driver.CommIdentifier);
			var build = retryBuildDevice(bootLoaderHardware);
			// On success, only the hardware and software IDs are carried into a fresh
			// ReleaseTransmitter.
			if (build.Success)
				return (true, new ReleaseTransmitter(build.Value.HardwareID, build.Value.SoftwareID));
			return (false, build);

		}
		protected override Failable<LanmeDex.DRANOVEXDevice> furtherConfiguration(LanmeDex.DRANOVEXDevice device)
		{
			Serilog.Log.Information($"Download Collar List for {device.GetAugmentedDescription()}");
			var readDataTask = _call(comm.GetDeviceList(device.HardwareID));
			// A failed download still yields a ReleaseTransmitter, just without a collar list.
			if (readDataTask.Failed)
				return new ReleaseTransmitter(device.HardwareID, device.SoftwareID);
			var txList = new ReleaseTransmitter(device.HardwareID, device.SoftwareID);
			txList.SetCollarList(readDataTask);
			return txList;
		}

		public IDeviceIdentifier ConvertToIdentifier(ByteArray data)
		{
			// Bytes 0 to 3 are the little-endian serial, so 01 02 00 00 gives 513. The bytes after
			// them give the device type.
			int deviceSN = data.Take(4).ToByteArray().ToInt(Endian.Little);
			int deviceType = data.Skip(4).ToByteArray().ToInt(Endian.Little);
			return new DeviceIdentifier((uint)deviceSN, (DRANOVEXDeviceType)deviceType, CommType.UHF);
		}


		
	}
}
