/*
 * Handles terminal-side device management. Each request becomes an api access object built from
 * the terminal's HardwareID, which then runs through the inherited invoke together with a
 * descriptive message. A device list reply is deserialized into a CollarList tied to the terminal.
 * Connect and firmware operations are not handled here; they are forwarded to ConnectComm and
 * FirmwareComm instances that each TerminalComm creates for itself.
 */
using System.Threading.Tasks;

using DallaDex.Configuration.DeviceBuilders;
using LanmeDex;
using LanmeDex.FirmwareFiles;

using NorleRo.Classes;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Types;


namespace DallaDex.Communication
{
    public class TerminalComm : DeviceComm,
                            ITerminalComm,
                            IConnectComm,
                            IFirmwareComm,
                            ITerminalCommSlim
    {
        public async Task<Failable> AddDevice(TerminalDevice terminal, IDeviceIdentifier collar)
        {
            var info = $"Adding {collar} to {terminal}";
            var access = api.AddCollar(terminal.HardwareID, collar);

            return await invoke(access, terminal, info);
        }
        public virtual Task<Failable<IDeviceIdentifier>> Connect(ControlDevice controldevice, IDeviceIdentifier scope)
            => connectComm.Connect(controldevice, scope);

        public async Task<Failable<CollarList?>> GetDeviceList(TerminalDevice terminal)
        {
            var info = $"Receiving Device List from {terminal}";
            var access = api.GetDeviceList(terminal.HardwareID);

            var collars = await invoke(access, terminal, info);
            
            // Only a reply that carries a value is deserialized; otherwise the failure from invoke
            // is returned unchanged.
            if (collars.HasValue)
            {
                return CollarListBuilder.Deserialize(terminal, collars!.Value);
            }

            return collars.Exception;
        }
        public async Task<Failable> RemoveDevice(TerminalDevice terminal, IDeviceIdentifier collar)
        {
            var info = $"Removing {collar} from {terminal}";
            var access = api.RemoveCollar(terminal.HardwareID, collar);

            return await invoke(access, terminal, info);
        }
        /// <summary>
        /// Virtual, so a subclass can replace this path; the out-progress overload below is not
        /// virtual and always goes to firmwareComm.
        /// </summary>
        public virtual Task<Failable> WriteFirmware(DRANOVEXDevice device, Firmware firmware) => firmwareComm.WriteFirmware(device, firmware);
        public Task<Failable> EreaseFirmware(DRANOVEXDevice device) => firmwareComm.EreaseFirmware(device);

        public Task<Failable> Connect(DRANOVEXDevice RFDevice) => connectComm.Connect(RFDevice);
        public Task<Failable> WriteFirmware(DRANOVEXDevice device, Firmware firmware, out IStream<ProgressTotal>? progress) => firmwareComm.WriteFirmware(device, firmware, out progress);
        /// <summary>
        /// Created with the object, so every TerminalComm has its own connect and firmware helpers.
        /// </summary>
        ConnectComm connectComm = new();
        FirmwareComm firmwareComm = new();
    }
}
