using System;
using System.Linq; 
using LanmeDex.Data;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;  
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders
{
	public abstract class TelemetryDeviceBuilder : DeviceBuilderBase
	{

		protected virtual (bool overrideCurrentBehavior, Failable<LanmeDex.DRANOVEXDevice>) ErrorHandler(HardwareIdentifier driver)
			=> (false, new System.ArgumentNullException("Virtual Default"));

		protected override Failable<LanmeDex.DRANOVEXDevice> buildDeviceAsync(HardwareIdentifier driver) => buildDevice(driver, false);
		protected Failable<LanmeDex.DRANOVEXDevice> retryBuildDevice(HardwareIdentifier driver) => buildDevice(driver, true);

		/// <summary>
		/// internalHandler true skips ErrorHandler, which stops retry builds from looping back into
		/// it.
		/// </summary>
		private Failable<LanmeDex.DRANOVEXDevice> buildDevice(HardwareIdentifier driverID, bool internalHandler)
		{
			var infoRequest = ParameterList.Queries.Identification;
			var data = new DRANOVEXDevice(driverID);
			// Blocks on the read via Result, so this runs synchronously despite the Async naming
			// of its caller.
			var identificationTask = paramComm.Read(data, infoRequest).Result;
			if (!identificationTask.Success)
			{
				if(!internalHandler)
				{
					var (overrideHandling, handle) = ErrorHandler(driverID);
					// A handler may replace the outcome; otherwise the original read failure is
					// returned.
					if (overrideHandling)
						return handle;
				}
				return _fail(identificationTask);
			}
			var softwareID = new SoftwareIdentifier(identificationTask.Value, driverID.CommType);
			if (!softwareID.IsValid)
				return _fail("Software Identifier not defined");
			//Some Serial Numbers are already mapped to a device Type; otherwise get from software ID
			if (driverID.DeviceType.IsUndefined())
				driverID.DeviceType = ((DeviceIdentifier)softwareID).DeviceType;
			return furtherConfiguration(new DRANOVEXDevice(driverID, softwareID));
		}

		protected virtual Failable<LanmeDex.DRANOVEXDevice> furtherConfiguration(LanmeDex.DRANOVEXDevice device) => device;

		protected Communication.IParameterComm paramComm = new Communication.ParameterComm();
		
	}

	/// <summary>
	/// Fields map to fixed byte offsets, inclusive ranges; e.g. GSPSectors uses bytes 0 to 3 and
	/// CollarType byte 28 alone.
	/// </summary>
	public class TerminalCollarInfoPacket : ParameterList
	{
		[BytePosition(0, 3)]
		public int GSPSectors;
		[BytePosition(4, 7)]
		public int ACTSectors;
		[BytePosition(8, 11)]
		public int PRXSectors;
		[BytePosition(12, 15)]
		public int VITSectors;
		[BytePosition(16, 19)]
		public int MITSectors;
		[BytePosition(20, 23)]
		public int SEPSectors;
		[BytePosition(24, 27)]
		public int CSQSectors;
		[BytePosition(28)]
		public int CollarType;
		[BytePosition(29, 34)]
		public int SWVersion;
		[BytePosition(35)]
		public int GPSMode;
		[BytePosition(36)]
		public int TiltXMode;
		[BytePosition(37)]
		public int TiltYMode;
		[BytePosition(38)]
		public int TemperatureMode;
		[BytePosition(39)]
		public int MortalityMode;

		public TerminalCollarInfoPacket( ByteArray data)
			 :base(false) 
		{
			var info = this;
			LanmeDex.Serialization.BytePositionSerializer fs = new();
			fs.Serialize(ref info, data, data.Length);
		}
	}
}
