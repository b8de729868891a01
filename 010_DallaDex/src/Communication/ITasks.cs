/*
 * Declares command and firmware contracts. IFirmwareComm erases firmware on a device and writes
 * new firmware, handing back a progress stream through an out parameter.
 */
using DallaDex.Processing;
using LanmeDex;
using LanmeDex.DevCommands;
using NorleRo.Classes;
using NorleRo.Reactive;

namespace DallaDex.Communication
{
    /// <summary>
    /// Its member stands in IDeviceCommandComm.cs.
    /// </summary>
    public partial interface IDeviceCommandComm : IDeviceAccessor
    {
    }

    public interface IFirmwareComm : IDeviceAccessor
    {
        Task<Failable> EreaseFirmware(DRANOVEXDevice device);
        Task<Failable> WriteFirmware(DRANOVEXDevice device, LanmeDex.FirmwareFiles.Firmware firmware, out IStream<ProgressTotal> progress);
    }
}
