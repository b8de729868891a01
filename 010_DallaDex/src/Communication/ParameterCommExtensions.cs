/*
 * Provides the entry points for parameter traffic with a device. Each one forwards to a single
 * shared helper instance, or to a new ParameterComm when the caller supplies no comm. A validated
 * write first writes the list, then reads the same list back, and gives both to
 * ParameterWriteResultInterpreter to compare. A telemetry read fetches the factory telemetry list,
 * then the user list, stops at the first failure, and packs both into a DeviceTelemetry owned by
 * the device. ParameterDeviceComm ties one device to a decorated comm, so callers can read and
 * write without passing the device each time.
 */
using NorleRo.Classes;

using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Types;
using DallaDex.Devices;

using static DallaDex.Communication.ParameterCommExtensions;

namespace DallaDex.Communication
{
    public static class ParameterCommExtensions
    {
        public static Task<Failable> WriteWithValidation(this IParameterComm self, DRANOVEXDevice device, ParameterList writelist)
            => impl.WriteWithValidation(self, device, writelist);

        public static Task<Failable<ParameterList>> GetParameter(this DRANOVEXDevice device, ParameterDeviceRequest request)
        {
            // Builds a new ParameterComm on every call rather than taking one from the caller.
            return new ParameterComm().Read(device, request);
        }

        public static Task<Failable<DeviceTelemetry>> GetTelemetry(this DRANOVEXDevice device)
            =>  impl.GetDeviceTelemetry(device);
        public static Task<Failable<DeviceTelemetry>> GetTelemetry(this DRANOVEXDevice device, IParameterComm comm)
            =>  comm.GetDeviceTelemetry (device);
        public static Task<Failable<DeviceTelemetry>> GetDeviceTelemetry(this IParameterComm self, DRANOVEXDevice device)
            =>  impl.GetDeviceTelemetry(self, device);

        static readonly _implementation impl = new();
        internal class _implementation
        {
            public async Task<Failable> WriteWithValidation(IParameterComm self, DRANOVEXDevice device, ParameterList writelist)
            {
                var writeResult = await self.Write(device, writelist);
                if (writeResult.IsFalse(out var error)) return error;

                // Reads back exactly the list that was written, so the interpreter can compare the
                // requested values against what the device now holds.
                var readResult = await self.Read(device, writelist);
                if (readResult.IsFalse(out var errorRead)) return errorRead;
                if (readResult.Failed) return readResult.Exception;

                // The interpreter's Check result becomes the outcome of the whole validated write.
                ParameterWriteResultInterpreter interpreter = new();
                return interpreter.Check(writelist, readResult.Value);
            }

            public Task<Failable<DeviceTelemetry>> GetDeviceTelemetry(DRANOVEXDevice device)
                => GetDeviceTelemetry(new ParameterComm(), device);

            public async Task<Failable<DeviceTelemetry>> GetDeviceTelemetry(IParameterComm self, DRANOVEXDevice device)
            {
                TelemetryParameterList user = ParameterList.UserTelemetry;
                TelemetryParameterList factory = ParameterList.Telemetry;

                // The factory list is read first; if that read fails, the user list is never
                // requested.
                var factoryResult = await self.Read(device, factory);        // Collect Factory Parameters
                if (factoryResult.Failed) return factoryResult.Exception;
                var userResult = await self.Read(device, user);         // Collect User parameters
                if (userResult.Failed) return userResult.Exception;

                return new DeviceTelemetry(factoryResult, userResult) { Owner = device };  // Pack it into a container
            }
        }
    }


    internal class ParameterDeviceComm : ParameterCommDecorator, IDeviceParameterComm
    {
        public DRANOVEXDevice Device { get; }
        public ParameterDeviceComm(IParameterComm caller, DRANOVEXDevice device) : base(caller)
        {
            Device = device;
        }
        /// <summary>
        /// Passes the device given at construction on to the decorated comm, so callers supply only
        /// the list.
        /// </summary>
        public new Task<Failable<ParameterList>> Read(ParameterList list) => base.Read(Device, list);
        public new Task<Failable> Write(ParameterList list) => base.Write(Device, list);
    }

}
