using System.Reactive.Linq;
using DallaDex.Communication;
using DallaDex.Configuration.DeviceLists;
using DallaDex.Configuration.Devices;
using DallaDex.Devices;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Types;
using static DallaDex.Configuration.Devices.DropOffUserSettings;

namespace FrontEndApps.Tests.DallaDex;

// The device lists follow the process-wide device filter that other tests set: run with the program jobs.
[Collection("ProgramJobs")]
public class TransmitterWriteTests
{
    // Stands for the device: keeps what is written and reads it back unchanged.
    sealed class RecordingComm : IParameterComm
    {
        public List<ParameterList> Written { get; } = new();
        public IObservable<DeviceAccess> Accessed => Observable.Never<DeviceAccess>();
        public Task<Failable> Write(DRANOVEXDevice device, ParameterList list) { Written.Add(list); return Task.FromResult<Failable>(true); }
        public Task<Failable<ParameterList>> Read(DRANOVEXDevice device, ParameterList list) => Task.FromResult<Failable<ParameterList>>(list);
    }

    // The value a written list holds for a parameter, decoded by the parameter's own serializer.
    static T written<T>(ParameterList list, Parameter parameter)
        => ((SerializerFeatures.IntermediateSerializer<T>)parameter.ValueDefinition.Serializer).Decode(list.Lookup[parameter.ID].Value.Data);

    static DRANOVEXDropOff dropOff(uint id = 7, CommType comm = CommType.UHF)
        => new(new DRANOVEXDevice(new HardwareIdentifier(id, DRANOVEXDeviceType.Release_Transmitter, comm, new CommIdentifier()), new SoftwareIdentifier(id)));

    // "Set To PC Time" (transmitter and drop-off screens) writes the device time as one parameter.
    [Fact]
    public async Task SetTimeWritesTheDeviceTime()
    {
        var comm = new RecordingComm();
        var before = DateTime.UtcNow.AddHours(1).AddSeconds(-1);

        Assert.True(await dropOff().SetDeviceTimeUTC(comm));

        var time = written<DateTime>(comm.Written[0], ParameterDefinitions.SYSTEM._05_DeviceTime);
        Assert.InRange(time, before, before.AddSeconds(30));
        // 010's configuration write (ParameterWriteAccess.WriteDeviceTime) takes the parameter from the generated table.
        Assert.Equal(4, ParameterTable.SYSTEM._05_Device_Time.AddParameterValue(DateTime.UtcNow).Value.Data.Length);
    }

    // A device that does not take the time write: "Set To PC Time" must report the failure.
    sealed class RefusingComm : IParameterComm
    {
        public IObservable<DeviceAccess> Accessed => Observable.Never<DeviceAccess>();
        public Task<Failable> Write(DRANOVEXDevice device, ParameterList list) => Task.FromResult<Failable>(new Failable(new TimeoutException("no answer")));
        public Task<Failable<ParameterList>> Read(DRANOVEXDevice device, ParameterList list) => Task.FromResult<Failable<ParameterList>>(list);
    }

    [Fact]
    public async Task SetTimeReportsAFailedWrite()
    {
        var result = await dropOff().SetDeviceTimeUTC(new RefusingComm());

        Assert.False(result.Success);
        Assert.IsType<TimeoutException>(result.Exception);
    }

    // The drop-off screen's fire settings (DropOffConfiguration → DropOffConfigBuilder) write the
    // mode and the time that belongs to it.
    [Fact]
    public async Task FireSettingsWriteModeAndTime()
    {
        var absolute = new DropOffUserSettings { Mode = mode.Absolute, AbsoluteTime = new DateTime(2031, 5, 6, 7, 8, 9) };
        var relative = new DropOffUserSettings { Mode = mode.Relative, RelativeTime = TimeSpan.FromHours(36) };
        var comm = new RecordingComm();

        foreach (var settings in new[] { absolute, relative })
            Assert.True(await new DropOffConfigBuilder().WriteUserSettings(dropOff(), settings, comm));

        Assert.Equal((1, absolute.AbsoluteTime), (written<int>(comm.Written[0], ParameterDefinitions.DROP_OFF._03_mode), written<DateTime>(comm.Written[0], ParameterDefinitions.DROP_OFF._04_AbsTime)));
        Assert.Equal((2, relative.RelativeTime), (written<int>(comm.Written[1], ParameterDefinitions.DROP_OFF._03_mode), written<TimeSpan>(comm.Written[1], ParameterDefinitions.DROP_OFF._05_RelTime)));
    }

    // An unplugged device is announced as Disconnected (011's drivers, the simulation): a wired one
    // leaves the device list, an RF one stays.
    [Fact]
    public void UnpluggedWiredDeviceLeavesTheListRFStays()
    {
        var registration = new DeviceRegistration();
        var list = new DeviceListService(registration);
        var wired = dropOff(1, CommType.FTDI);
        var rf = dropOff(2, CommType.UHF);

        foreach (var device in new DRANOVEXDevice[] { wired, rf })
            registration.NotifyStatus(device, DeviceStatus.Connected);
        foreach (var device in new DRANOVEXDevice[] { wired, rf })
            registration.NotifyStatus(device, DeviceStatus.Disconnected);

        Assert.Equal(new DRANOVEXDevice[] { rf }, list.ToArray());
    }

    // A device read one hour ahead of UTC is shown one hour ahead.
    [Fact]
    public void DeviceTimeRunsAheadByTheOffsetItWasReadWith()
    {
        var time = new DeviceTime(DateTime.UtcNow.AddHours(1));

        Assert.InRange(time.Current - DateTime.UtcNow, TimeSpan.FromMinutes(59), TimeSpan.FromMinutes(61));
    }
}
