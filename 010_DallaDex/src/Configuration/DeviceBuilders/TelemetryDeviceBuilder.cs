using System;
using System.Linq; 
using System.Threading.Tasks;
using DallaDex.Processing;
using IxdaVel.Communication;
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

		/// <summary>
		/// The base has identified the device already; the telemetry builders add their further
		/// configuration.
		/// </summary>
		public override Task<Failable<LanmeDex.DRANOVEXDevice>> Build(IDeviceAccess access, LanmeDex.DRANOVEXDevice device)
			=> Task.Run(() => furtherConfiguration(device));

		protected Failable<LanmeDex.DRANOVEXDevice> buildDeviceAsync(HardwareIdentifier driver) => buildDevice(driver, false);
		protected Failable<LanmeDex.DRANOVEXDevice> retryBuildDevice(HardwareIdentifier driver) => buildDevice(driver, true);

		/// <summary>
		/// internalHandler true skips ErrorHandler, which stops retry builds from looping back into
		/// it.
		/// </summary>
		private Failable<LanmeDex.DRANOVEXDevice> buildDevice(HardwareIdentifier driverID, bool internalHandler)
		{
			ParameterList infoRequest = SoftwareIdentifierBuilder.Identification;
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
			var softwareID = new SoftwareIdentifier(identificationTask.Value);
			if (!softwareID.IsValid)
				return _fail("Software Identifier not defined");
			//Some Serial Numbers are already mapped to a device Type; otherwise get from software ID
			if (driverID.DeviceType.IsUndefined())
				driverID.DeviceType = softwareID.PCB.DeviceType;
			return furtherConfiguration(new DRANOVEXDevice(driverID, softwareID));
		}

		protected virtual Failable<LanmeDex.DRANOVEXDevice> furtherConfiguration(LanmeDex.DRANOVEXDevice device) => device;

		protected Communication.IParameterComm paramComm = new Communication.ParameterComm();

		protected DriverEndpoint comm => DallaDex.Devices.DeviceRegistration.API;

		/// <summary>
		/// Waits for the device access to end and hands back its result.
		/// </summary>
		protected Failable<T> _call<T>(DeviceAccessToken<T> token) => token.Call.Result;
		
	}

#if TERMINAL_COLLAR_INFO_PACKET_PARAMETERLIST
	// Left out of the build: repeat of TerminalCollarInfoPacket in 012_LanmeDex/src/DallaDex/Configuration/DeviceBuilders/TerminalCollarInfoPacket.cs
	// (the ByteField form StoredCollarData and the backup access use); this older ParameterList form needs a BytePositionSerializer no file holds.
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
#endif
}
