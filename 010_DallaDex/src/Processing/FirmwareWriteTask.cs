/*
 * Starts firmware transfers as device streams so that progress flows to a sink. One task uploads a
 * BLE firmware payload through the extended hardware API, and the other picks a firmware updater
 * for the device and lets it write the firmware.
 */
using DallaDex.Communication;
using DallaDex.Data;
using IxdaVel.API;
using IxdaVel.Communication;
using IxdaVel.Driver;
using LanmeDex;
using LanmeDex.FirmwareFiles;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Processing {
	public class BLEFlashFirmwareTask : DeviceAccessControl {

		public IDeviceStream FlashBLEFirmware(IDeviceIdentifier id, Firmware firmware) {
			var source = new EventSource().Named(nameof(BLEFlashFirmwareTask));
			return StartStream(source, id, sink => flashBLE(firmware, sink), "Flashing BLE Firmware");
		}

		private DeviceAccessFunction flashBLE(Firmware firmware, ProgressSink sink) {
			return new DeviceAccessFunction((IDeviceAccess access) => {
				var Kb = 1024;
				// The payload is uploaded in pages of 2 × 1024 = 2048 bytes.
				var pageBytes = 2*Kb;

				return HardwareDeviceAccess.Call((HardwareIdentifier)access.Device, api => api.Extended.UploadBLEFirmware((HardwareIdentifier)access.Device, firmware.Payload, pageBytes, sink), null);
			});
		}

	}

	public class FirmwareWriteTask : DeviceAccessControl {

		public virtual IDeviceStream WriteFirmware(IDeviceIdentifier id, Firmware firmware) {
			var source = new EventSource().Named("Update Firmware");

			// A bootloader device is rebuilt as a plain identifier with the same ID, type and comm
			// type, and the rebuilt identifier is what the updater lookup, the stream and the
			// write all receive.
			if (id is BootloaderDevice)
				id = new DeviceIdentifier(id.DeviceID, id.DeviceType, id.CommType);

			var updater = FirmwareUpdate.GetUpdater(id);

			return StartStream(source, id,
				sink => new DeviceAccessFunction(_ => updater.Value.WriteFirmware(source, id, firmware, sink)),
				$"Write Firmware to {id}");
		}

	}
}
