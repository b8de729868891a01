/*
 * Flashes new firmware onto a device, either over Bluetooth through a proxy device or over USB for
 * the collar hardware, reporting through the shared FirmwareUpdate contract. Both paths identify
 * the device, obtain and check the firmware file, switch the device into its bootloader, erase and
 * write, then switch back to the application firmware. Any failed step returns its exception at
 * once. The Bluetooth path also reconnects after each mode switch.
 */
using DallaDex.Classes;
using DallaDex.Communication;
using IxdaVel.Communication;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using LanmeDex;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Processing;



public class BLEFirmwareUpdate : FirmwareUpdate {

	/// <summary>
	/// Static, so every BLEFirmwareUpdate instance shares one proxy connector and one protocol set.
	/// </summary>
	static ProxyConnect bootloaderConnect = new();
	static BluetoothFirmwareUpdate bleProtocols = new();
	/// <summary>
	/// Uses the proxy's hardware identifier for Bluetooth connect and disconnect, but the driver
	/// handle for the bootloader commands. The handle is disposed in the finally block, whichever
	/// way the method exits.
	/// </summary>
	public override async Task<Failable> WriteFirmware(IEventSource source, IDeviceIdentifier identifier, GetFirmwareDelegate GetFirmware, ProgressSink progress) {

		// just so we can display deatiled progess info instead of spinner
		var proxyDevice = await bootloaderConnect.CreateProxyDevice(identifier, await ContentLibraryRuntime.Runtime.Registration.GetControlDevices());
		if (proxyDevice.Failed) return proxyDevice.Exception;
		var hardware = proxyDevice.Value;

		// from the hardware identifier, we can get the firware file
		var device = await ContentLibraryRuntime.Runtime.IdentifyConnectedHardware(proxyDevice, source);
		if (device.Failed) return device.Exception;

		// get the firmware file
		var fw = GetFirmware(device);
		if (fw.Failed(out var message)) return new ValidationException(message);

		// Connect to it
		var driver = await ContentLibraryRuntime.Runtime.DriverInput.Connect(device, source);

		if (driver.Failed) return driver.Exception;
		var handle = driver.Value;
		try {
			// Jump to bootloader
			await bleProtocols.JumpBootloader().Execute(handle);
			// Gives the device 200 ms to restart into the bootloader before the reconnect is
			// tried.
			await Task.Delay(200);
			// Reconnect
			if ((await IxdaVel.Communication.BluetoothProtocols.Connection.Connect(hardware).Execute(driver.Value)).Failed) {
				await IxdaVel.Communication.BluetoothProtocols.Connection.Disconnect(hardware).Execute(driver.Value);
				await Task.Delay(200);
				await IxdaVel.Communication.BluetoothProtocols.Connection.Connect(hardware).Execute(driver.Value);
				await Task.Delay(200);
			}

			// Erease firmware
			var erease = await bleProtocols.EreaseFirmware(hardware).Execute(handle);
			// we can ignore invalid app because it means we're trying to overwrite bootloader code
			if (erease.Failed) {
				// Error code 0x30 is the only erase failure that lets the write go ahead.
				if (!erease.Query(ex => ex is ResponseCodeException c && c.Code == 0x30)) {
					return erease.Exception;
				}
			}

			// Write firmware
			var written = await bleProtocols.WriteFirmware(fw.Value, progress).Execute(handle);
			if (written.Failed) return written.Exception;


			// The method returns the write result here, not the result of the reconnect.
			await waitForFirmwareRecover(device, handle);
			return written;
		} finally {
			handle?.Dispose();
		}
	}

	/// <summary>
	/// After the jump it waits 3 s, then retries the connect every 500 ms. It returns a
	/// TimeoutException once 20 s have passed on restartTime, which is created before the 3 s
	/// delay.
	/// </summary>
	async Task<Failable> waitForFirmwareRecover(HardwareIdentifier hardware, ICommHandle handle) {
		// jump to firmware
		await bleProtocols.JumpFirmware().Execute(handle);

		// Reconnect
		var restartTime = new Timed();
		await Task.Delay(3000);
		while ((await IxdaVel.Communication.BluetoothProtocols.Connection.Connect(hardware).Execute(handle)).Failed) {
			if (restartTime.TimePassed().TotalSeconds >= 20) {
				return new TimeoutException("Couldn't reconnect after firmware update");
			}
			await Task.Delay(500);
		}
		return true;
	}
}

public class USBCollarFirmwareUpdate : FirmwareUpdate {
	public override async Task<Failable> WriteFirmware(IEventSource source, IDeviceIdentifier identifier, GetFirmwareDelegate GetFirmware, ProgressSink progress ) {
		// Uses the hardware as-is if it already is a DRANOVEXDevice; otherwise it asks the
		// connected device to identify itself.
		HardwareIdentifier hardware = await FindHardware(identifier);
		var device = hardware as DRANOVEXDevice;
		if(device is null) {
			var dev = await IdentifyConnectedDevice(hardware);
			if(dev.Failed(out var _ex)) return _ex;
			device = dev;
		}


		// validate firmware
		var fw = ValidateFirmware(GetFirmware, device);
		if (fw.Failed) return fw.Exception;


		// Jump to bootloader
		var booted = await jumpToBootloader(hardware);
		// The bootloader jump returns a new identifier, and it replaces hardware, so erase, write
		// and the jump back all address the bootloader. A failure here is wrapped as a missing
		// bootloader.
		if (booted.Failed) return new BootloaderMissingException(booted.Exception);
		hardware = booted;

		// Erease Firmware
		// Write firmware
		var written = await EreaseAndUpdate(hardware, fw, progress);
		if (written.Failed) return written.Exception;

		// Jump to firmware
		var restarted = await jumpToFirmware(hardware);
		if (restarted.Failed) return restarted.Exception;

		return true;
	}


	private Task<Failable<HardwareIdentifier>> jumpToBootloader(HardwareIdentifier hardware) {
		return ContentLibraryRuntime.Runtime.Driver.Commands.USBCollarBootloader.JumpToBootloader(hardware);
	}
	private Task<Failable<HardwareIdentifier>> jumpToFirmware(HardwareIdentifier hardware) {
		return ContentLibraryRuntime.Runtime.Driver.Commands.USBCollarBootloader.JumpToFirmware(hardware);
	}
}
