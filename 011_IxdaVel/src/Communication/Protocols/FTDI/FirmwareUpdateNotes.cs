/*
 * Outlines a firmware update over an ftdi link: the payload size is checked, SetMode is called
 * twice, then bootloader, erase and write-start commands follow with 50 ms pauses before the
 * payload is sent page by page.
 */
using NorleRo.Classes;

namespace IxdaVel.Communication.Protocols.FTDI;

//Sample code

using static ByteArray;

class FirmwareUpdateNotes
{
	class ftdi
	{
		void write(ByteArray bytes)
		{

		}
		ByteArray read(int count)
		{
			return new ByteArray();
		}

		public void SetMode(byte mask, byte mode)
		{

		}

		public void StayInBooloader(uint ms)
		{
			write(Parse("RFLMDID + $0E, $00, $00, $00, $00, $05, $00"));
		}
		public void EreaseFirmware()
		{
			write(Parse("RFLMDID + $0E, $00, $00, $00, $00, $03, $00"));
		}
		public void InitWriteFirmware(short CRC)
		{
			write(Parse("RFLMDID + $0E, $00, $00, $00, $00, $02, $00"));
		}
		public void WritePageWithCRC(ByteArray page)
		{

		}
	}

	async Task<Validation> updateFirware(ftdi stick, DeviceFirmware firmware)
	{
		// Only a payload of exactly 110 * 1024 = 112,640 bytes passes, which at 512 bytes per page
		// makes 220 pages.
		if (firmware.Payload.Length != (110 * 1024))
			return "Firwmare has wrong size";

		stick.SetMode(0b0100_0100, 0b100000);
		stick.SetMode(0b0000_0000, 0b100000);

		await Task.Delay(50);

		stick.StayInBooloader(13000);

		await Task.Delay(50);

		stick.EreaseFirmware();
		stick.InitWriteFirmware(firmware.CRC);

		await Task.Delay(50);
		
		foreach (var page in new ByteArrayEnumerator(firmware.Payload).AsEnumerable(512))
			stick.WritePageWithCRC(page);
		
		return true;
	}
}
