/*
 * Gives callers one entry point for device operations: connect, reading data and parameters,
 * writing parameters, managing collars, info packets, device lists, device commands and firmware.
 * Most methods ask the protocol manager for a protocol set that supports the needed interface for
 * the given device. The protocol it builds then runs through the shared ProtocolExecution. Each
 * call returns a token that pairs its own cancel source with the result task, so one operation can
 * be cancelled without touching others. Unsupported actions still return a token, holding an
 * already failed result, so callers handle both cases the same way.
 */
using Serilog;
using IxdaVel.Communication.Protocols;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Communication
{
    public class DriverEndpoint
    {
        /// <summary>
        /// Holds every protocol set this endpoint can pick from; TryGetProtocol searches it by
        /// device.
        /// </summary>
        ProtocolManager manager = new ProtocolManager([
            new USBProtocols(),
            new RFProtcols(),
            new FTDIProtocols(),
            new BluetoothProtocols()],
            new HandheldProtocols(),
            new ReleaseTransmitterProtocols()
            );
        /// <summary>
        /// One executor is shared by every operation started through this instance.
        /// </summary>
        ProtocolExecution exec = new ProtocolExecution();
        /// <summary>
        /// Builds device command protocols along with their progress streams, independent of the
        /// manager lookup.
        /// </summary>
        DeviceCommandProtocol deviceCommandProtocols = new DeviceCommandProtocol();

        /// <summary>
        /// Static, so the counter is shared across all instances; it only gives each connect cancel
        /// source a distinct name.
        /// </summary>
        static int id = 0;
        /// <summary>
        /// Sends ConnectionProtocols to a device
        /// </summary>
        public DeviceAccessToken ConnectDevice(HardwareIdentifier deviceID)
        {
            // Only UHF and BLE devices can connect; any other comm type gets a failed token at
            // once and nothing runs.
            if (deviceID.CommType != CommType.UHF && deviceID.CommType != CommType.BLE)
                return notSupported(deviceID, "Connect");
            var cancelation = new CancelTokenSource($"Connect {id++}");
            // Task.Run lets ConnectDevice return the token at once while the connection proceeds
            // in the background.
            var result = Task.Run<Failable>(async () =>
            {
                var handleResult = await exec.ConnectAsync(deviceID, cancelation);
                if (handleResult.Success)
                {
                    // After a successful connect, the handle stays open for 250 ms and is then
                    // released; the caller never receives it.
                    await Task.Delay(250);
                    handleResult.Value.Dispose();//dispose after 250ms
                }
                else
                    Log.Error(handleResult.Exception, "Connect Error");
                // The handle result is returned as a plain Failable, so callers see only success
                // or the error.
                return handleResult;
            });
            return new DeviceAccessToken(cancelation, result);
        }

        /// <summary>
        /// Sends DataProtocols to a device
        /// </summary>
        public DeviceAccessToken<ByteArray> ReadData(HardwareIdentifier deviceID, VASDataType dataType, int startSector, int amountSectors)
        {
            // Unlike the debug path, the lookup uses the whole device identifier, so different
            // devices on one comm type can get different protocol sets.
            return manager.TryGetProtocol<IHasDataProtocols>(deviceID, out var device)
                ? execute(deviceID, device.ReadData(dataType, startSector, amountSectors))
                : this.notSupported<ByteArray>(deviceID, "Read Data");
        }

        /// <summary>
        /// Sends ParameterProtocols to a device
        /// </summary>
        public DeviceAccessToken<ByteArray> ReadParameter(HardwareIdentifier deviceID, ByteArray RequestedParameters)
        {
            return manager.TryGetProtocol<IHasParameterProtocols>(deviceID, out var device)
                ? execute(deviceID, device.ReadParameter(RequestedParameters))
                : this.notSupported<ByteArray>(deviceID, "Read Parameter");
        }

        public DeviceAccessToken WriteParameter(HardwareIdentifier deviceID, ByteArray ParameterList)
        {
            return manager.TryGetProtocol<IHasParameterProtocols>(deviceID, out var device)
                ? execute(deviceID, (device.WriteParameter(ParameterList)))
                : notSupported(deviceID, "Write Parameter");
        }

        public DeviceAccessToken AddCollar(HardwareIdentifier deviceID, IDeviceIdentifier collar)
        {
            return manager.TryGetProtocol<IHasDeviceManagementProtocols>(deviceID, out var device)
                ? execute(deviceID, (device.AddDevice(collar)))
                : notSupported(deviceID, "Adding Collars");
        }

        public DeviceAccessToken RemoveCollar(HardwareIdentifier deviceID, IDeviceIdentifier collar)
        {
            return manager.TryGetProtocol<IHasDeviceManagementProtocols>(deviceID, out var device)
                ? execute(deviceID, (device.RemoveDevice(collar)))
                : notSupported(deviceID, "Removing Collars");
        }

        public DeviceAccessToken<ByteArray> GetInfoPacket(HardwareIdentifier deviceID)
        {
            return manager.TryGetProtocol<IControlProtocols>(deviceID, out var device)
                ? execute(deviceID, (device.GetInfoPacket(deviceID.DeviceType)))
                : this.notSupported<ByteArray>(deviceID, "Info Packet");
        }
        public DeviceAccessToken<ByteArray> GetDeviceList(HardwareIdentifier deviceID)
        {
            return manager.TryGetProtocol<IHasDeviceListProtocol>(deviceID, out var device)
                ? execute(deviceID, (device.GetDeviceList()))
                : this.notSupported<ByteArray>(deviceID, "Device List");
        }

        public DeviceAccessToken EreaseFirmware(HardwareIdentifier deviceID)
        {
            return manager.TryGetProtocol<IHasFirmwareProtocols>(deviceID, out var device)
                ? execute(deviceID, (device.EreaseFirmware(deviceID)))
                : notSupported(deviceID, "Ereasing Firmware");
        }

        public DeviceAccessProgress SendDeviceCommand(HardwareIdentifier deviceID, byte subsystem, ByteArray commandParameter)
        {
            // The progress stream is created by DeviceCommand before execution starts, so no
            // progress update is missed. Each wait the device announces is passed on as a progress
            // whose value is the wait in seconds.
            var protocol = deviceCommandProtocols.DeviceCommand(subsystem, commandParameter, out var progress);
            // Cancelling this token stops the command; the progress stream stays the one
            // DeviceCommand created.
            var token = execute(deviceID, protocol);
            return new DeviceAccessProgress(token, progress.Convert(step => new Progress(step.WaitPeriod)));
        }

        public DeviceAccessProgress WriteFirmware(HardwareIdentifier deviceID, ByteArray firmware, short crc)
        {
            if (!manager.TryGetProtocol<IHasFirmwareProtocols>(deviceID, out var device))
                return new DeviceAccessProgress(notSupported(deviceID, "Writing Firmware"), IStream<Progress>.Create(out var _));
            // The progress stream is made before the protocol runs, so no step is missed.
            var progress = IStream<Progress>.Create(out var reportProgress);
            // The reporter is handed to the firmware protocol, which pushes steps into the stream
            // returned below.
            var result = execute(deviceID, (device.WriteFirmware(new DeviceFirmware((byte[])firmware, crc), reportProgress)));
            return new DeviceAccessProgress(result, progress);
        }

        /// <summary>
        /// return a device access token, when an action isn't supported
        /// </summary>
        private DeviceAccessToken<TResult> notSupported<TResult>(HardwareIdentifier deviceID, string action)
        {
            var cancelSource = new CancelTokenSource();
            var exception = new NotSupportedException($"{action} is not supported for {deviceID} Comm");
            // The task is already finished, so awaiting it never waits, and its cancel source has
            // nothing to cancel.
            var resultValue = Task.FromResult(Failable.Error<TResult>(exception));
            return new DeviceAccessToken<TResult>(cancelSource, resultValue);
        }
        /// <summary>
        /// return a device access token, when an action isn't supported
        /// </summary>
        private DeviceAccessToken notSupported(HardwareIdentifier deviceID, string action)
        {
            var cancelSource = new CancelTokenSource();
            var exception = new NotSupportedException($"{action} is not supported for {deviceID}");
            var resultValue = Task.FromResult(Failable.Error(exception));
            return new DeviceAccessToken(cancelSource, resultValue);
        }

        /// <summary>
        /// Calls with a ReadProtocol get a token whose result carries the bytes read.
        /// </summary>
        private DeviceAccessToken<ByteArray> execute(HardwareIdentifier deviceID, ReadProtocol protocol)
        {
            var cancelSource = new CancelTokenSource();
            var resultValue = exec.ExecuteReadProtocol(deviceID, protocol, cancelSource);
            return new DeviceAccessToken<ByteArray>(cancelSource, resultValue);
        }

        /// <summary>
        /// Calls with any other Protocol get a token with only success or failure.
        /// </summary>
        private DeviceAccessToken execute(HardwareIdentifier deviceID, Protocol protocol)
        {
            var cancelSource = new CancelTokenSource();
            var resultValue = exec.ExecuteProtocol(deviceID, protocol, cancelSource);
            return new DeviceAccessToken(cancelSource, resultValue);
        }
    }
}
