using DallaDex.Processing;
using LanmeDex;
using LanmeDex.DevCommands;
using NorleRo.Classes;
using NorleRo.Reactive;

namespace DallaDex.Communication
{
    public interface IDeviceCommandComm : IDeviceAccessor
    {
        /// <summary>
        /// Progress is handed out through the out stream while the command runs.
        /// </summary>
        Task<Failable> SendDeviceCommand(DRANOVEXDevice device, DeviceCommand Command, out IStream<Progress> progress);
    }

    public interface IFirmwareComm : IDeviceAccessor
    {
        Task<Failable> EreaseFirmware(DRANOVEXDevice device);
        /// <summary>
        /// Progress covers the whole write and is handed out through the out stream.
        /// </summary>
        Task<Failable> WriteFirmware(DRANOVEXDevice device, LanmeDex.FirmwareFiles.Firmware firmware, out IStream<ProgressTotal> progress);
    }
}
