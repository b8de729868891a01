using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Types;
using LanmeDex;
using IxdaVel.Driver;
using IxdaVel;
using IxdaVel.Communication;
using NorleRo;
using NorleRo.Extensions;
using NorleRo.SystemClasses;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex;
using DallaDex.Communication;
using DallaDex.Processing;
using HandheldUpdateApp.Domain;

namespace HandheldUpdateApp.Classes
{
	/// <summary>
	/// Represents a Terminal device within the Handheld Updater App, serving as a specialized extension of the DRANOVEXDevice.
	/// It handles terminal-specific functionalities such as firmware version tracking, in-bootloader status, PCB type specification, and provides
	/// utilities for constructing terminal devices from generic DRANOVEXDevice instances. This class enhances generic device functionalities with
	/// specific features required for updating and managing terminal hardware.
	/// </summary>
	public class TerminalDevice : DRANOVEXDevice
	{

		/// <summary>
		/// Defaults to unknown until a builder sets it; ToString and the name helpers fall back to
		/// the base description for unknown.
		/// </summary>
		public TypePCB PCBType { get; set; } = TypePCB.unknown;
		public VersionNumber? FirmwareVersion { get; set; }
		public bool IsInBootloader { get; set; }
		public bool IsOffline { get; set; }

		/// <summary>
		/// Builders replace this with a state shared per device ID, so a reconnected device keeps
		/// its dismiss, backup and update flags.
		/// </summary>
		public TerminalUpdateState State { get; set; } = new TerminalUpdateState();

		public TerminalDevice(DRANOVEXDevice device) : base(device)
		{
		}

		/// <summary>
		/// Override string method to disply terminal's name instead of id and comm type
		/// </summary>
		/// <returns>Formmatted string with terminal's name</returns>
		public override string ToString()
		{
			// Only serial bootloader units get the friendly name, since they have no readable
			// identity beyond their ID and comm type.
			if (this.PCBType == TypePCB.HHTV6_Serial)
			{
				return this.TerminalPCBName();
			}
			else
				return base.ToString();
		}

		/// <summary>
		/// Custom builder class used to create an HHT Terminal device.
		/// Implements IDeviceBuilder.
		/// </summary>
		public class Builder : IDeviceBuilder
		{

			/// <summary>
			/// Shared across all builder instances because they are static.
			/// </summary>
			private static ParameterReadAccess parameter = new ParameterReadAccess();
			private static SoftwareIdentifierBuilder softwareBuilder = new SoftwareIdentifierBuilder();

			/// <summary>
			/// Creates a terminal device that includes software identifier
			/// </summary>
			/// <param name="access">Data access link to the device</param>
			/// <returns>Terminal Device</returns>
			public async Task<Failable<DRANOVEXDevice>> BuildDevice(IDeviceAccess access)
			{

				var hardware = access.Device;
				if (hardware.CommType == CommType.SerialPort)
				{
					// A serial bootloader unit cannot report its configuration, so its identity is
					// fixed here as a version 6 handheld PCB.
					var software = new SoftwareIdentifier(hardware.DeviceID)
					{
						PCB = new PCBType { DeviceType = DRANOVEXDeviceType.Handheld_Terminal, Version = new VersionNumber(6, 0, 0) },
					};

					var serial = new DRANOVEXDevice(hardware, software);

					// Firmware version stays null because it cannot be read in bootloader mode,
					// which makes HasFirmwareBug report true for this device.
					var result = new TerminalDevice(serial)
					{
						PCBType = TypePCB.HHTV6_Serial,
						State = createState(serial),
						FirmwareVersion = null,
						IsInBootloader = true
					};

					// Raised for every built terminal, serial or not.
					SerialBootloaderHandler.OnSerialBootloaderRegistered(result);
					return result;
				}

				var config = await softwareBuilder.BuildConfig(access);

				if (config.Failed)
					return config.Exception;

				// we need to do this since there is no seperation between HHT and RT from the first byte only if we see a 4 "REMOTE" we know its a RT
				if(config.Value.PCB.DeviceType == DRANOVEXDeviceType.Handheld_Terminal)
					config.Value.PCB.DeviceType = DRANOVEXDeviceType.Handheld_Terminal;

				// Only major versions 6 and 7 are mapped; any other major version, or another
				// device type, yields unknown.
				var deviceType = config.Value.PCB.DeviceType switch
				{
					DRANOVEXDeviceType.Handheld_Terminal when config.Value.PCB.Version.Major == 6 => TypePCB.HHTV6,
					DRANOVEXDeviceType.Handheld_Terminal when config.Value.PCB.Version.Major == 7 => TypePCB.HHTV7,
					DRANOVEXDeviceType.Release_Transmitter when config.Value.PCB.Version.Major == 6 => TypePCB.RTV6,
					DRANOVEXDeviceType.Release_Transmitter when config.Value.PCB.Version.Major == 7 => TypePCB.RTV7,
					_ => TypePCB.unknown
				};

				var device = new DRANOVEXDevice(hardware, config);

				var terminal = new TerminalDevice(device)
				{
					PCBType = deviceType,
					State = createState(device),
					FirmwareVersion = config.Value.FirmwareVersion,
					IsInBootloader = BootloaderIdentification.IsInBootloader(hardware.CommIdentifier)
				};

				// Raised after state and bootloader status are set, so handlers see a fully
				// initialised terminal.
				SerialBootloaderHandler.OnSerialBootloaderRegistered(terminal);
				return terminal;
			}

			/// <summary>
			/// Keyed by device ID and held per builder instance, so state survives rebuilding the
			/// same device but not a new builder.
			/// </summary>
			private Dictionary<uint, TerminalUpdateState> deviceStates = new();

			private TerminalUpdateState createState(DRANOVEXDevice device)
			{
				// The firmware bug flag is computed only when the entry is first created;
				// UpdateConfig refreshes it later.
				if(!deviceStates.TryGetValue(device.DeviceID, out var state))
				{
					state = new TerminalUpdateState() { HasFirmwareBug = device.HasFirmwareBug() };
					deviceStates.AddOrUpdate(device.DeviceID, state);
				}

				return state;
			}

			/// <summary>
			/// Re-reads the configuration after an update and refreshes the software identifier and
			/// the bug flag on the existing state.
			/// </summary>
			public static async Task<Failable> UpdateConfig(TerminalDevice dev)
			{
				var config = await softwareBuilder.BuildConfig(Trace.StartEvent(dev, nameof(UpdateConfig)));

				if (config.Failed)
					return config.Exception;

				dev.SoftwareIdentifier = config.Value;
				dev.State.HasFirmwareBug = dev.HasFirmwareBug();

				// A recorded result from an earlier update is replaced by an empty one once fresh
				// configuration is loaded.
				if (dev.State.Update.HasValue)
				{
                    dev.State.Update = new TerminalUpdateState.UpdateResult();
                }
					

                return true;
			}

			public bool CanBuild(HardwareIdentifier id)
			{
				return id.IsTerminalDevice();
			}
		}
	}
}
