/*
 * Moves a USB collar between bootloader and firmware and finds it again afterwards. Each jump
 * first polls connected devices and returns at once if the collar is already in the wanted mode;
 * otherwise it connects, sends the 7-byte jump command, disposes the connection and polls until
 * the collar reappears. A match needs the wanted mode plus equal product ID, vendor ID and serial
 * number once bootloader suffixes are trimmed from both sides.
 */
using NorleRo.Linq;
using NorleRo.Classes;
using NorleRo.Types;
using NorleRo.Threading;

namespace IxdaVel.Communication.Protocols.USB;

using Driver;
using ProtocolFramework;
using Communication.ErrorHandling;

/// <summary>
/// Switches a USB collar between its bootloader and its firmware.
/// </summary>
public sealed class USBCollarBootloaderJump : DriverLibraryRuntime
{
	/// <summary>
	/// Byte 2 of the jump commands selects the target: 1 for bootloader, 2 for firmware.
	/// </summary>
	readonly ByteArray JumpBootloader	= ByteList.Create(BootloaderDID, 1, 1, 0, 0, 0, 0);
	readonly ByteArray JumpFirmware		= ByteList.Create(BootloaderDID, 1, 2, 0, 0, 0, 0);
	const byte BootloaderDID = (byte)USBCommand.DeviceCmd;

	public async Task<Failable<HardwareIdentifier>> JumpToBootloader(HardwareIdentifier hardware)
	{
		var current = await pollStatus(hardware);
		if (current.Success)
			return current;
		
		// A failed connect returns its errors; the jump command's own result is not checked, so
		// only the later polling decides success.
		if(!(await Controller.Connect(hardware, ICancelRequest.None)).Failed(out var errors, out var comm))
		{
			using (comm)
				await ProtocolBuilders.SetupCommand(JumpBootloader).Execute(comm);
		}
		else
			return errors;

		return await startPollingWindow(hardware);
	}

	public async Task<Failable<HardwareIdentifier>> JumpToFirmware(HardwareIdentifier hardware)
	{
		var current = await pollStatus(hardware, false);
		if (current.Success)
			return current;

		if (!(await Controller.Connect(hardware, ICancelRequest.None)).Failed(out var errors, out var comm))
		{
			using (comm)
				await ProtocolBuilders.SetupCommand(JumpFirmware).Execute(comm);
		}
		else
			return errors;

		return await startPollingWindow(hardware, false);
	}

	async Task<Failable<HardwareIdentifier>> startPollingWindow(HardwareIdentifier device, bool requireBootloader = true)
	{
		Failable<HardwareIdentifier> polledHardware = new Exception();
		//wait for device to change
		await Task.Delay(3000);
		//then do poll sequence on status
		var retries = 10;
		// After the 3 s wait, up to 10 polls run 500 ms apart, so a collar that never appears
		// fails after about 8 s with the last poll's error.
		while (!polledHardware.Success && retries-- > 0)
		{
			await Task.Delay(500);
			polledHardware = await pollStatus(device, requireBootloader);
		}

		return polledHardware;
	}

	async Task<Failable<HardwareIdentifier>> pollStatus(HardwareIdentifier device, bool requireBootloader = true)
	{
		// ReSharper disable once InvertIf
		if(await Controller.GetConnectedCommIdentifiers() is var detected 
			&& detected.TryGetValue(comm =>
			{
				if (BootloaderIdentification.IsInBootloader(comm) != requireBootloader)
					return false;

				if (comm.ProductID != device.CommIdentifier.ProductID || comm.VendorID != device.CommIdentifier.VendorID)
					return false;

				var serial = device.CommIdentifier.SerialNumber;
				var detectedSerial = comm.SerialNumber;
				
				// remove bootloader suffix from serial
				serial = BootloaderIdentification.TrimBootloaderSuffix(serial);
				detectedSerial = BootloaderIdentification.TrimBootloaderSuffix(detectedSerial);

				return serial.Equals(detectedSerial);
			}, out var dev))
		{
			// The caller's hardware object is updated in place with the detected identifier, whose
			// serial may carry a bootloader suffix.
			device.CommIdentifier = dev;
			return device;
		}

		var state = requireBootloader ? "not in bootloader" : "not in firmware";
		return requireBootloader
			? new BootloaderJumpException($"{device} {state}")
			: new BootloaderJumpException.Firmware($"{device} {state}");
	}
}
