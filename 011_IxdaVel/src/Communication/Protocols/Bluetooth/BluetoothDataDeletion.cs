using System.Runtime.InteropServices;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace IxdaVel.Communication.Protocols.Bluetooth;
public class UHFDataDeletion : BluetoothDataDeletion
{
	/* The UHF is in progress of having its data deleted. The sequence is triggered by sending message 
	 * cmd = $2C, subsystem 1, parm1 = $00, parm2 = $FF, parm3 = $00., the device will respond with $2C, $01$, $00, $00, $00, $06
	 * , the app must wait 3 seconds for this response. The device will send a percentage complete message <total percentage> number of times. $2C, $10, total percentage value 
	 * short, $00, $00, $00 . The response will be sent every 3 seconds. After receiving 100% then no other load data tasks 
	 * will function for 3 seconds.
	 */
}
public class BluetoothDataDeletion
{
	class deviceCommand : ByteField
	{
		public byte cmd;
		public byte subsystem;
		public byte param1;
		public byte param2;
		public byte param3;
	}

	byte deviceCMD => 0x2C;
	CommandArray deleteCommand => (deviceCommand)new ()
	{
		cmd = deviceCMD,
		subsystem = 1,
		param1 = 0,
		param2 = 255,
		param3 = 0
	};

	/// <summary>
	/// The device sends a progress message every three seconds, so each read waits one tick.
	/// </summary>
	const int WAIT_TICK_MS = 3000;

	public Protocol DeleteAllData(Action<int>? trackPercent = null)
	{
		trackPercent ??= _ => { };

		var deletePercentage = new ProtocolDelegate(async handle =>
		{
			var percent = 0;
			trackPercent(percent);

			do
			{
				// Each progress value is a two byte big-endian count; a failed read ends the loop.
				var header = await handle.Receive(2, "Delete Percent Header", WAIT_TICK_MS);
				
				if (header.Failed)
					break;
				
				var read = await handle.Receive(2, "Delete Percent", WAIT_TICK_MS);
				
				if (read.Failed)
					break;
				
				percent = read.Value.ToShort(Endian.Big);
				
				var trailer = await handle.Receive(3, "Delete Percent Trailer", WAIT_TICK_MS);
				
				if (trailer.Failed)
					break;
				
				// Values above 100 are clamped so the tracker never sees more than 100 percent.
				if (percent > 100)
					percent = 100;
				
				trackPercent(percent);

			} while (percent != 100);
			
			// The tracker always ends at 100, even when reading stopped early.
			if(percent < 100)
				trackPercent(100);
			
			// Flushing removes the remaining bytes of the progress message before the next
			// protocol reads.
			await handle.ReadFlush();

			return true;
		});

		return ProtocolBuilders.Run(
			ProtocolBuilders.SetupCommand(deleteCommand),
			ProtocolBuilders
				.Execute(deletePercentage, "DeleteAllData")
		).Named("Clear all data");
	}
}
