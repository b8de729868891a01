/*
 * Checks how ReleaseTransmitter's AddDevices works with an ITerminalComm. TerminalStandIn keeps
 * the state in memory: it logs each collar ID it is sent, refuses the one ID named by Refuses, and
 * stores the rest in a CollarList. GetDeviceList returns that list to compare against, in reverse
 * order of adding. The first run expects both collars back. The second run checks that sending
 * stops at the refusal.
 */
using DallaDex.Communication;
using DallaDex.Configuration.DeviceBuilders;
using LanmeDex;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Types;

namespace FrontEndApps.Tests.DallaDex;

public class TerminalCommTests
{
    // Adding drop-offs to a transmitter: each accepted collar must show up in the list read back;
    // after the first refused collar the rest are not sent and the batch fails.
    [Fact]
    public async Task AddDevicesStopsAtTheFirstRefusedCollarAndChecksTheListReadBack()
    {
        var transmitter = ReleaseTransmitter.Mock(7);

        var comm = new TerminalStandIn();
        var added = await comm.AddDevices(transmitter, 10, 20);
        Assert.True(added.Success);
        Assert.Equal(new uint[] { 10, 20 }, added.Value!.Select(c => c.DeviceID));

        // Collar 20 is refused, so 30 must never be sent, and Sent ends as {10, 20}.
        comm = new TerminalStandIn { Refuses = 20 };
        var refused = await comm.AddDevices(transmitter, 10, 20, 30);
        Assert.False(refused.Success);
        Assert.Equal(new uint[] { 10, 20 }, comm.Sent);
    }

    class TerminalStandIn : ITerminalComm
    {
        /// <summary>
        /// The default of 0 refuses nothing in the first run, whose IDs are 10 and 20.
        /// </summary>
        public uint Refuses { get; init; }
        public List<uint> Sent { get; } = new();
        readonly CollarList stored = new();

        public Task<Failable> AddDevice(TerminalDevice terminal, IDeviceIdentifier collar)
        {
            // The ID is logged before the refusal check, so a refused collar still counts as sent
            // but is never stored.
            Sent.Add(collar.DeviceID);
            if (collar.DeviceID == Refuses) return Task.FromResult<Failable>(new Exception("refused"));
            stored.AddDevice(collar);
            return Task.FromResult<Failable>(true);
        }

        public Task<Failable> RemoveDevice(TerminalDevice terminal, IDeviceIdentifier collar)
        {
            stored.RemoveDevice(collar);
            return Task.FromResult<Failable>(true);
        }

        public Task<Failable<CollarList>> GetDeviceList(TerminalDevice terminal)
            => Task.FromResult<Failable<CollarList>>(new CollarList(stored.AsEnumerable().Reverse()));

        public IObservable<DeviceAccess> Accessed => System.Reactive.Linq.Observable.Empty<DeviceAccess>();
        public Task<Failable> EreaseFirmware(DRANOVEXDevice device) => throw new NotSupportedException();
        public Task<Failable> WriteFirmware(DRANOVEXDevice device, Firmware firmware, out IStream<ProgressTotal> progress) => throw new NotSupportedException();
    }
}
