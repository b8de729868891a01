/*
 * Uploads firmware to a handheld terminal in serial bootloader mode as a protocol script that runs
 * on a communication handle. The sequence is: erase, wait, read the erase acknowledgement,
 * announce the write with the firmware CRC, then send the payload in 4096-byte pages. Each page is
 * preceded by a page header and followed by an echo acknowledgement. DriverUpdater.FirmwareUpdate
 * reports progress and wraps each failure in a descriptive exception. Updater splits erase and
 * upload into separate delegates, which RunAsync runs in that order on the first scanned serial
 * port, throwing if either fails.
 */
using static IxdaVel.Communication.TerminalCommands;
using DallaDex.Processing;
using IxdaVel.Driver;
using NorleRo.SystemClasses;
using NorleRo.FileSystem;
using LanmeDex.FirmwareFiles;
using IxdaVel.Driver.Externals;
using NorleRo.Classes;
using IxdaVel.ProtocolFramework;
using IxdaVel.Communication;
using NorleRo.Linq;
using NorleRo.Tracing;
using NorleRo.Types;

namespace HandheldUpdateApp.Classes
{
	/// <summary>
	/// Class to perform the update of a handheld serial bootloader device
	/// </summary>
	internal class UpdaterB : FirmwareUpdate
	{
		private static Bootloader bootloaderCommands = new Bootloader() { DID = 16 };

		#region class DriverUpdater
		private class DriverUpdater
		{
			/// <summary>
			/// Every command built from this instance carries DID 16.
			/// </summary>
			private static Bootloader bootloaderCommands = new Bootloader() { DID = 16 };
			public ProtocolDelegate FirmwareUpdate(DeviceFirmware data, ProgressSink progress)
			{
				// Nothing is sent until the delegate is executed on a handle; each step awaits the
				// previous one, and the first failure returns an exception that ends the run.
				return new ProtocolDelegate(async handle =>
				{
					progress.Notify("Erasing Firmware");

					var eraseCMD = bootloaderCommands.EreaseFirmware();

					// Whether the erase worked is judged only by the acknowledgement read after
					// the delay.
					await ProtocolBuilders.SetupCommand(eraseCMD).Execute(handle);

					await Task.Delay(2000); // bootloader will get confused if this delay is not here

					var eraseACK = await ProtocolBuilders.GetACK(eraseCMD).Execute(handle);

					if (eraseACK.Failed)
					{
						return new Exception("Error erasing firmware", eraseACK.Exception);
					}
					
					progress.Notify("Erasing Firmware completed");
					
					// The write command carries the CRC of the whole payload and goes out before
					// any page.
					var initCMD = bootloaderCommands.WriteFirmware(data.CRC);
					
					var isInit = await ProtocolBuilders.SendCommandGetACK(initCMD).Execute(handle);

					if (isInit.Failed)
					{
						return new Exception($"Error initializing data transfer", isInit.Exception);
					}
					
					await Task.Delay(300); // bootloader has this delay here

					var packets = new ByteArray(data.Payload).Batch(4096).ToArray();
					progress.SetTotal(packets.Length, nameof(FirmwareUpdate));

					progress.Notify("Sending firmware packets");
					for (int i = 0; i < packets.Length; i++)
					{
						// The second argument is the last page index, so with three pages the
						// headers go out as (0,2), (1,2) and (2,2).
						var packetCMD = bootloaderCommands.FWPageHeader(i, packets.Length - 1);
						var sendRes = await ProtocolBuilders.SendCommandGetACK(packetCMD).Execute(handle);
						if (sendRes.Failed)
					 	{
							return new Exception($"Error transfering data packet", sendRes.Exception);
						}

						// The page is accepted only through the echo acknowledgement of its header
						// below, read with a limit of 1000.
						await ProtocolBuilders.SendDataWithCRC(packets[i]).Execute(handle);

						await Task.Delay(200);
						var packetACK = await ProtocolBuilders.GetEchoACK(packetCMD, 1000).Execute(handle);
						if (packetACK.Failed)
						{
							return new Exception($"Error ack data packet transfer", packetACK.Exception);
						}

						// Progress advances only after a page has been echoed, so the count
						// matches acknowledged pages.
						progress.Increment();
					}
					
					
					return true;
				});

			}
		}
		#endregion
	}

	/// <summary>
	/// Simple helper used to update the firmware of a terminal device in bootloader mode
	/// </summary>
	internal class Updater
	{
		private static Bootloader bootloaderCommands = new Bootloader() { DID = 16 };
		
		private ProtocolDelegate uploadFirmware(DeviceFirmware data, ProgressSink progress)
		{

			return new ProtocolDelegate(async handle =>
			{
				var init = bootloaderCommands.WriteFirmware(data.CRC);

				// Here the write command goes out as plain data and is answered by an echo
				// acknowledgement with a 4000 limit, longer than the 1000 used for each page.
				var isInit = await ProtocolBuilders.SendData(init).Execute(handle);
				await ProtocolBuilders.GetEchoACK(init, 4000).Execute(handle);
				if (isInit.Failed)
				{
					return isInit.Exception;
				}

				await Task.Delay(300);
				// Same 4096-byte paging as the updater above; send and echo failures stop
				// the upload.
				var packets = new ByteArray(data.Payload).Batch(4096).ToArray();
				for (int i = 0; i < packets.Length; i++)
				{
					var packetCMD = bootloaderCommands.FWPageHeader(i, packets.Length - 1);
					// The header has no separate acknowledgement here; the echo read after the
					// page data confirms it.
					var headerRes = await ProtocolBuilders.SetupCommand(packetCMD).Execute(handle);
					if (headerRes.Failed)
					{
						return headerRes.Exception;
					}

					var sendRes = await ProtocolBuilders.SendDataWithCRC(packets[i]).Execute(handle);
					if (sendRes.Failed)
					{
						return sendRes.Exception;
					}

					await Task.Delay(200);
					var packetACK = await ProtocolBuilders.GetEchoACK(packetCMD, 1000).Execute(handle);
					if (packetACK.Failed)
					{
						return packetACK.Exception;
					}
				}
				return true;
			});
		}

		/// <summary>
		/// Erase and upload must run in this order on the same open handle; either failure is
		/// rethrown as an exception wrapping the protocol error.
		/// </summary>
		public async Task RunAsync(params string[] args)
		{
			var serial = new SerialPortAdapter();
			var identifier = serial.Scan().FirstOrDefault();
			var handle = serial.OpenCommunication(identifier);

			var erased = await eraseFirmware(handle.Value);
			if (erased.Failed)
			{
				throw new Exception("Error erasing firmware", erased.Exception);
			}

			//Firmware download

			var path = (FilePath)"E:\\Firmwares\\HHT_V6_FW_V5_5_2.bin";
			// Validate wraps the file bytes; its Value supplies the payload and CRC for the
			// upload.
			var fw = Firmware.Validate(path.ReadBytes());


			// The empty callback discards progress notifications.
			var uploaded = await uploadFirmware(fw.Value, new ProgressSink(_ => { }))(handle.Value);
			if (uploaded.Failed)
			{
				throw new Exception("Error uploading firmware", uploaded.Exception);
			}
		}

		/// <summary>
		/// The delegate returns the erase acknowledgement result itself, so RunAsync checks its
		/// Failed flag directly.
		/// </summary>
		private ProtocolDelegate eraseFirmware = new ProtocolDelegate(async handle =>
		{
			var eraseCMD = bootloaderCommands.EreaseFirmware();
			await ProtocolBuilders.SetupCommand(eraseCMD).Execute(handle);

			await Task.Delay(2000); // bootloader will get confused if this delay is not here

			var eraseACK = await ProtocolBuilders.GetACK(eraseCMD).Execute(handle);

			return eraseACK;
		});
	}
}
