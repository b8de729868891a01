/*
 * Streams fixed-size packets from a device until cancelled. A Monitor pairs a start command, a
 * packet size and a stop byte; execute ties a device access to a new cancel source, and the
 * delegate sends the start command, hands each packet to the callback, then on cancellation sends
 * the stop byte, drains what remains and flushes.
 */
using IxdaVel.API;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Communication.Protocols.USB;

/// <summary>
/// Continuously makes the device stream a given 
/// byte array continuously specified by the <see cref="Monitor"/>
/// </summary>
public sealed class USBActivityMonitor
{
	record Monitor(int Size, ByteArray Command, ByteArray Cancel)
	{
		/// <summary>
		/// Both monitors read 6-byte packets and stop with the single byte 0x04; they differ only
		/// in the second command byte, 6 or 20.
		/// </summary>
		public static Monitor Activity { get; } = new(6, ByteArray.Create((byte)USBCommand.DeviceCmd, 6, 3, 0, 0, 0, 0), ByteArray.Create(0x04));

		public static Monitor Magnetometer { get; } = new(6, ByteArray.Create((byte)USBCommand.DeviceCmd, 20, 3, 0, 0, 0, 0), ByteArray.Create(0x04));
	}
	static DriverDebugEndpoint endpoint => DriverLibraryRuntime.Runtime.DeviceEndpoint.Tools;

	public HardwareFunction StreamMagnetometer(HardwareIdentifier device, Action<ByteArray> callback) =>
		execute(device, Monitor.Magnetometer, callback);

	public HardwareFunction StreamActivity(HardwareIdentifier device, Action<ByteArray> callback) =>
		execute(device, Monitor.Activity, callback);

	HardwareFunction execute(HardwareIdentifier device, Monitor monitor, Action<ByteArray> callback)
	{
		var cancelSource = ICancelTokenSource.Create("DeviceStream");
		return endpoint.CreateDeviceAccess(device, cancelSource, execute(monitor, callback, cancelSource));
	}

	ProtocolDelegate execute(Monitor monitor, Action<ByteArray> callback, ICancelRequest cancelation) => async comm =>
	{
		var setup = await ProtocolBuilders.SetupCommand(monitor.Command).Execute(comm);
		if (setup.Failed)
			return setup.Exception;

		// Failed receives are skipped, so this loop ends only through the cancel source.
		while (!cancelation.CancelationRequested)
		{
			var data = await comm.Receive(monitor.Size, "Activity Monitor Stream");
			if (data.Success)
				callback.Invoke(data);
		}

		await comm.Send(monitor.Cancel, "Cancel Write");

		// Packets still arriving after the stop byte reach the callback too; the first failed
		// receive ends the drain.
		while (true)
		{
			var read = await comm.Receive(monitor.Size, "Activity Monitor Stream");
			if (read.Failed)
				break;
			else
				callback.Invoke(read);
		}

		await comm.ReadFlush();

		//if turning of the magnetometer sleep a bit so we don't burn all the memory reading left over data
		if (monitor.Equals(Monitor.Magnetometer))
			await Task.Delay(3000);

		return true;
	};
}
