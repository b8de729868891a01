using IxdaVel;

namespace FrontEndApps.Tests.IxdaVel;

public class IxdaVelScanTests
{
    [Fact]
    public void ScanWithNoDeviceAttachedFindsNoDeviceAndNoCommPort()
    {
        var events = new List<DeviceConnectionEvent>();
        using var subscription = DriverAPI.Handle.ConnectionEvents.Subscribe(events.Add);

        // As the programs start: scan once, then read what the driver found.
        DriverAPI.Handle.ScanForDevices();
        DriverAPI.Handle.ScanForDevices();

        Assert.Empty(events);
        Assert.Empty(DriverAPI.Handle.CommPorts);
    }
}
