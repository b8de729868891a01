using DallaDex.Configuration.DeviceLists;
using DallaDex.Devices;
using IxdaVel.Types;
using LanmeDex;
using NorleRo.Types;

namespace FrontEndApps.Tests.DallaDex;

public class DeviceRegistrationTests
{
    // 009 reads its transmitters from DeviceLists.Select<ReleaseTransmitter>() once the lists are
    // enabled on the registration; a (virtual) transmitter announced on the registration's stub
    // must end up there.
    [Fact]
    public async Task AnnouncedTransmitterReachesTheTransmitterList()
    {
        DeviceLists.Enable(new DeviceRegistration());
        var transmitters = DeviceLists.Select<ReleaseTransmitter>();
        var transmitter = new ReleaseTransmitter(new HardwareIdentifier(5, DRANOVEXDeviceType.Release_Transmitter, CommType.Virtual, new CommIdentifier()), new SoftwareIdentifier(5));

        DeviceRegistrationStub.ConnectionEventStub.OnNext(new(transmitter, DeviceStatus.Connected));

        for (int i = 0; i < 500 && !transmitters.Any(); i++) await Task.Delay(20);
        Assert.Equal(new[] { transmitter }, transmitters.ToArray());
    }

    // A device cached on a port is reported for that port only while the identifier read there
    // still names the same device.
    [Fact]
    public void DeviceCachedOnAPortIsNotTakenForAnotherDeviceThere()
    {
        var port = new CommIdentifier { SerialNumber = "COM7" };
        var identification = new DeviceIdentification();
        identification.DeviceCache.Update(new ReleaseTransmitter(new HardwareIdentifier(5, DRANOVEXDeviceType.Release_Transmitter, CommType.Virtual, port), new SoftwareIdentifier(5)));

        Assert.True(identification.IsCached(new HardwareIdentifier(5, DRANOVEXDeviceType.Release_Transmitter, CommType.Virtual, port), out _));
        Assert.False(identification.IsCached(new HardwareIdentifier(6, DRANOVEXDeviceType.Release_Transmitter, CommType.Virtual, port), out _));
    }
}
