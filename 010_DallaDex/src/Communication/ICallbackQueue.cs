/*
 * Declares two communication contracts, and every call returns a Failable task. IDataComm reads
 * raw data from a device, either by request token or by data type and sector range.
 * ITerminalCommSlim adds, removes and lists the collars registered on a terminal device.
 */
using NorleRo.Classes;
using LanmeDex;
using LanmeDex.FirmwareFiles;
using LanmeDex.Data;
using LanmeDex.DevCommands;
using IxdaVel.Types;
using DallaDex.Processing;
using DallaDex.Data;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;
using DallaDex.Configuration.DeviceBuilders;
using NorleRo.CleanUp;
using DallaDex.Configuration.Devices;

namespace DallaDex.Communication
{
    public interface IDataComm : IDeviceAccessor
    {
        public Task<Failable<ByteArray>> ReadData(DRANOVEXDevice device, DataRequestToken token);
        public Task<Failable<ByteArray>> ReadData(DRANOVEXDevice device, VASDataType dataType, int startSector, int amountSectors);
    }

    public interface ITerminalCommSlim
    {
        public Task<Failable> AddDevice(TerminalDevice terminal, IDeviceIdentifier collar);

        public Task<Failable> RemoveDevice(TerminalDevice terminal, IDeviceIdentifier collar);

        public Task<Failable<CollarList>> GetDeviceList(TerminalDevice terminal);
    }
}
