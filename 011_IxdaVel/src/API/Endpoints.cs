/*
 * Exposes device operations as HardwareFunction delegates. Each method pairs a protocol-set
 * interface with a lambda that builds the protocol from it, adds its own name, and passes all of
 * it to the inherited execute. Nothing reaches the device until the returned function is invoked.
 * ExtendedDriverEndpoint covers cases outside that pattern: a firmware upload for USB only, and a
 * device command whose progress stream comes back through an out parameter. Both return
 * notSupported when the device can't serve them.
 */
using IxdaVel.Communication;
using static IxdaVel.Communication.USBProtocols;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Types;

namespace IxdaVel.API
{
    public sealed class DriverEndpoint : EndpointExecution
    {
        public HardwareFunction<ByteArray> ReadSchedule(HardwareIdentifier deviceID, VASScheduleType scheduleType, bool IsUser)
        {
            return execute(deviceID, (IHasScheduleProtocols prot) => prot.ReadSchedule(scheduleType,IsUser),nameof(ReadSchedule));
        }
        public HardwareFunction WriteSchedule(HardwareIdentifier deviceID, ByteArray schedule, VASScheduleType scheduleType, bool IsUser)
        {
            return execute<IHasScheduleProtocols>(deviceID, prot => prot.WriteSchedule(schedule,scheduleType,IsUser),nameof(WriteSchedule));
        }
        public HardwareFunction<ByteArray> ReadData(HardwareIdentifier deviceID, VASDataType dataType, int startSector, int amountSectors)
        {
            // A BLE release transmitter is asked for Separation data in place of Temperature. For
            // example, ReadData(bleReleaseTx, Temperature, 0, 4) issues a Separation read from
            // sector 0 for 4 sectors. Every other combination of device and data type passes
            // through unchanged.
            if (deviceID.CommType == CommType.BLE
                && deviceID.DeviceType == DRANOVEXDeviceType.Release_Transmitter
                && dataType == VASDataType.Temperature)
            {
                dataType = VASDataType.Separation;
            }

            return execute<IHasDataProtocols>(deviceID, prot => prot.ReadData(dataType, startSector, amountSectors), nameof(ReadData));
        }
        public HardwareFunction<ByteArray> ReadParameter(HardwareIdentifier deviceID, ByteArray RequestedParameters)
        {
            return execute(deviceID, (IHasParameterProtocols prot) => prot.ReadParameter(RequestedParameters),nameof(ReadParameter));
        }
        public HardwareFunction WriteParameter(HardwareIdentifier deviceID, ByteArray ParameterList)
        {
            return execute<IHasParameterProtocols>(deviceID, prot => prot.WriteParameter(ParameterList),nameof(WriteParameter));
        }
        public HardwareFunction<ByteArray> GetInfoPacket(HardwareIdentifier deviceID)
        {
            // The info packet protocol is built for the target's own device type, which comes from
            // the identifier.
            return execute(deviceID, (IControlProtocols prot) => prot.GetInfoPacket(deviceID.DeviceType),nameof(GetInfoPacket));
        }
        public HardwareFunction<ByteArray> GetDeviceList(HardwareIdentifier deviceID)
        {
            return execute<IHasDeviceListProtocol>(deviceID, prot => prot.GetDeviceList(),nameof(GetDeviceList));
        }
        public HardwareFunction AddCollar(HardwareIdentifier deviceID, uint collarID, int collarIdentiferField)
        {
            return execute<IHasDeviceManagementProtocols>(
                deviceID,
                prot => prot.AddDevice(collarID, collarIdentiferField),nameof(AddCollar));
        }
        public HardwareFunction RemoveCollar(HardwareIdentifier deviceID, uint collarID)
        {
            return execute<IHasDeviceManagementProtocols>
                (deviceID, prot => prot.RemoveDevice(collarID),nameof(RemoveCollar));
        }
        /// <summary>
        /// The whole identifier is passed, because IHasFirmwareProtocols takes an
        /// IDeviceIdentifier.
        /// </summary>
        public HardwareFunction EreaseFirmware(HardwareIdentifier deviceID)
        {
            return execute<IHasFirmwareProtocols>(deviceID, prot => prot.EreaseFirmware(deviceID),nameof(EreaseFirmware));
        }

        public HardwareFunction WriteFirmware(HardwareIdentifier deviceID, DeviceFirmware firmware, ProgressSink progress)
        {
            return execute<IHasFirmwareProtocols>(deviceID, prot => prot.WriteFirmware(firmware, progress),nameof(WriteFirmware));
        }


        /// <summary>
        /// A timeoutMS of 0 is forwarded as is; the device's command protocol decides what it
        /// means.
        /// </summary>
        public HardwareFunction SendDeviceCommand(HardwareIdentifier deviceID, ByteArray Command, uint timeoutMS = 0)
        {
            return execute<IHasDeviceCommands>(deviceID, prot => prot.DeviceCommand(Command, timeoutMS),nameof(SendDeviceCommand));
        }
        public HardwareFunction ExecuteProtocol(HardwareIdentifier deviceID, Protocol protocol)
        {
            return base.execute(deviceID,protocol);
        }
        public HardwareFunction<ByteArray> ExecuteProtocol(HardwareIdentifier deviceID, ReadProtocol protocol)
        {
            return base.execute(deviceID, protocol);
        }

        /// <summary>
        /// Each DriverEndpoint creates its own Tools and Extended endpoints once, at construction,
        /// and they can't be replaced.
        /// </summary>
        public DriverDebugEndpoint Tools { get; } = new ();
        public ExtendedDriverEndpoint Extended { get;} = new();
    }

    public sealed class ExtendedDriverEndpoint : EndpointExecution
    {
        public HardwareFunction UploadBLEFirmware(HardwareIdentifier deviceID, ByteArray BinaryFile, int pageSize, ProgressSink progress)
        {
            // Only USB devices take a BLE firmware upload; any other comm type gets the
            // not-supported function.
            if (deviceID.CommType != CommType.USB)
                return notSupported(deviceID,nameof(UploadBLEFirmware));

            // The upload protocol comes from a new USBFirmware rather than from the device's
            // protocol set, so it is built here and passed as a finished protocol.
            var DFU = new USBFirmware();
            return execute(deviceID, DFU.UploadBLEFirmware(BinaryFile, pageSize, progress));
        }

        /// <summary>
        /// progress is assigned when this method runs, as the protocol is built, before anything is
        /// sent to the device.
        /// </summary>
        public HardwareFunction DeviceCommandStream(HardwareIdentifier deviceID, ByteArray Command, out IStream<DeviceCommandStep> progress)
        {
            if (Protocols.TryGetProtocol<IHasDeviceCommands>(deviceID, out var prot))
            {
                var deviceProtocol = prot.DeviceCommand(Command, out progress);
                return execute(deviceID, deviceProtocol!);
            }
            else
            {
                // The out parameter has to be assigned on every path, so an unsupported device
                // still gets a new stream along with the not-supported function.
                progress = IStream<DeviceCommandStep>.Create(out var signal);
                return notSupported(deviceID, "Device Commands");
            }

        }
    }
}
