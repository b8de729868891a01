/*
 * Checks the driver's device discovery and identification when no device is attached: a scan
 * raises no connection events and finds no ports, the config string of an absent device is empty,
 * and commands a device type cannot take fail with NotSupportedException. ProductIdentification
 * and IsInBootloader are checked against fixed vendor IDs, product IDs and serial numbers.
 */
using IxdaVel;
using IxdaVel.Communication;
using IxdaVel.Configuration.Devices;
using IxdaVel.Driver;
using NorleRo.Types;

namespace FrontEndApps.Tests.IxdaVel;

public class IxdaVelScanTests
{
    [Fact]
    public void ScanWithNoDeviceAttachedFindsNoDeviceAndNoCommPort()
    {
        var events = new List<DeviceConnectionEvent>();
        // The using disposes the subscription at the end of the test, so scans run later no longer
        // add to this list.
        using var subscription = DriverAPI.Handle.ConnectionEvents.Subscribe(events.Add);

        // As the programs start: scan once, then read what the driver found.
        DriverAPI.Handle.ScanForDevices();
        // A second scan must not raise events either, so a repeated scan is covered too.
        DriverAPI.Handle.ScanForDevices();

        Assert.Empty(events);
        Assert.Empty(DriverAPI.Handle.CommPorts);
    }

    [Fact]
    public void UsbConfigStringOfADeviceThatIsNotAttachedIsEmpty()
    {
        var absent = new CommIdentifier { CommType = CommType.USB, VendorID = 0x274E, ProductID = 0xC050, SerialNumber = "000123" };

        Assert.Equal("", new LibUSBDotNetAdapter().getDeviceConfigString(absent).ToString());
    }

    [Fact]
    public async Task DeviceCommandsRefuseWhatTheDeviceCannotDoWithoutTouchingTheLine()
    {
        var usbCollar = new HardwareIdentifier(1234, DRANOVEXDeviceType.Vertex_Plus_Iridium, CommType.USB, new CommIdentifier());

        // only RF and BLE devices take a connect sequence; USB collars keep no device list
        var connect = await DriverAPI.Handle.DeviceCommands.ConnectDevice(usbCollar).Call;
        var list = await DriverAPI.Handle.DeviceCommands.GetDeviceList(usbCollar).Call;

        // IsType needs the exact type, so a subclass of NotSupportedException would fail this
        // check.
        Assert.IsType<NotSupportedException>(connect.Exception);
        Assert.IsType<NotSupportedException>(list.Exception);
    }

    [Fact]
    public void AttachedPortsAreRecognisedByVendorAndProductIdAndTheirBootloaderSerial()
    {
        Assert.True(ProductIdentification.IsSynenexProduct(0x274E, 0xC050, out var collar));
        Assert.Equal(DRANOVEXProduct.VertexCollar, collar);
        // FTDI controllers carry the FTDI vendor ID
        Assert.True(ProductIdentification.IsSynenexProduct(0x0403, 0xE4EC, out var controller));
        Assert.Equal(DRANOVEXProduct.ReleaseTransmitterController, controller);
        Assert.True(controller.IsFTDI());
        Assert.False(ProductIdentification.IsSynenexProduct(0x274E, 0x1234, out _));

        CommIdentifier port(string serial, uint pid) => new() { VendorID = 0x274E, ProductID = pid, SerialNumber = serial, CommType = CommType.USB };
        // A trailing "b" on the serial marks the bootloader for this product ID, and the same
        // serial without it does not.
        Assert.True(port("000123b", 0xC050).IsInBootloader());
        Assert.False(port("000123", 0xC050).IsInBootloader());
        // the 2013 terminal bootloader is known by its product ID alone
        Assert.True(port("000123", 0xC010).IsInBootloader());
        // The trailing NUL, the "b" suffix and the leading zeros are all removed, so "00123b\0"
        // becomes "123".
        Assert.Equal("123", BootloaderIdentification.TrimBootloaderSuffix("00123b\0"));
    }
}
