using System.Reflection;
using DallaDex;
using DallaDex.Configuration.DeviceLists;
using DallaDex.Processing;
using Fronend.Modules;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using HandheldUpdateApp.UI;
using IxdaVel;
using IxdaVel.Driver;
using LanmeDex;
using LanmeDex.FirmwareFiles;
using Microsoft.Extensions.DependencyInjection;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;
using TerminalDevice = HandheldUpdateApp.Classes.TerminalDevice;
using FrontEndApps.Tests.RTA;

namespace FrontEndApps.Tests.HandheldUpdateApp;

[Collection(nameof(ProgramJobs))]
public class HandheldJobTests
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    // A handheld on a serial port: the program's builder makes it without talking to it.
    static HardwareIdentifier SerialTerminal(uint id) => new(id, DRANOVEXDeviceType.Handheld_Terminal, CommType.SerialPort, new CommIdentifier());

    // USB ports (VID 274E) of the given products as a scan lists them; nothing answers on them.
    sealed class Plugged(params uint[] productIDs) : IHardwareServices.In
    {
        public ISignal HardwareChanged { get; } = new Signal();
        public Task<List<CommIdentifier>> GetConnectedCommIdentifiers()
            => Task.FromResult(productIDs.Select(pid => new CommIdentifier { VendorID = 0x274E, ProductID = pid, SerialNumber = "000123", CommType = CommType.USB }).ToList());
        public Task<Failable<ICommHandle>> Connect(HardwareIdentifier id, ICancelRequest cancel)
            => Task.FromResult(Failable.Error<ICommHandle>(new TimeoutException("no answer")));
    }

    // The driver names a handheld terminal (C011) and a release transmitter (C012) so that the
    // program's builder takes them and they get the terminal updater; a collar (C050) stays a collar.
    [Fact]
    public async Task TerminalsAndTransmittersFromTheDriverAreBuiltAndUpdatedAsTerminals()
    {
        var hardware = await DriverLibrary.Enable(new Plugged(0xC011, 0xC012, 0xC050)).GetConnectedHardware();

        Assert.Equal([true, true, false], hardware.Select(new TerminalDevice.Builder().CanBuild));
        Assert.Equal([typeof(TerminalFirmwareUpdate), typeof(TerminalFirmwareUpdate), typeof(USBCollarFirmwareUpdate)],
            hardware.Select(h => FirmwareUpdate.GetUpdater(h).Value.GetType()));
    }

    // Hardware the program's builder does not take (a collar) goes to the identification builder:
    // it ends as the device's failure to answer, not a NullReferenceException.
    [Fact]
    public async Task HardwareNoSolutionBuilderTakesIsIdentifiedWithoutThrowing()
    {
        ContentLibrary.Enable(new Plugged(0xC050), settings => settings.SolutionBuilders = new() { new TerminalDevice.Builder() });
        var collar = (await ContentLibraryRuntime.Runtime.Driver.GetConnectedHardware()).Single();

        var identified = await ContentLibraryRuntime.Runtime.IdentifyConnectedHardware(collar);

        Assert.IsType<TimeoutException>(identified.Exception);
    }

    // As Program.Main joins them: DeviceServices with the terminal builder, DeviceManager and the
    // app state; the hardware scan is the one step the test stands in for.
    [Fact]
    public async Task ATerminalAnnouncedToDeviceServicesBecomesTheSelectedDevice()
    {
        var devices = new DeviceServices { SolutionBuilder = new() { new TerminalDevice.Builder() } };
        var manager = (AppHandles.Devices)Activator.CreateInstance(typeof(BinFilesModule).Assembly.GetType("HandheldUpdateApp.Domain.DeviceManager")!, true)!;
        var appState = new AppStateHandle();
        var app = new MainModule { devices, (AppModule)manager, appState };
        var services = new ServiceCollection();
        app.OnServiceInitialized(services);
        app.OnServiceInvoked(services.BuildServiceProvider());
        var view = new TerminalUpdater();
        typeof(TerminalUpdater).GetProperty("appstate", Private)!.SetValue(view, appState);
        app.OnComponentInitialized(view);

        var terminal = (await ContentLibraryRuntime.Runtime.IdentifyConnectedHardware(SerialTerminal(4711))).Value;
        ((DeviceList<DRANOVEXDevice>)devices.ConnectedDevices).UpdateSource([terminal]);

        for (int i = 0; i < 500 && manager.Selected.Value != terminal; i++) await Task.Delay(20);
        Assert.Same(terminal, manager.Selected.Value);
        Assert.Same(terminal, appState.Value.Selected);
    }

    // A .bin in 012's firmware format: data, then a 32-byte footer with class, version, date.
    static string Bin(string dir, string name, byte fwClass, byte fwVersion)
    {
        var bytes = new byte[1024];
        for (int i = 0; i < 992; i++) bytes[i] = (byte)(i * 7);
        byte[] footer = [fwClass, fwVersion, 24, 5, 17, 1, 2, 3, .."Release1"u8, 0, 0, 0, 0, .. Enumerable.Repeat((byte)0xFF, 12)];
        footer.CopyTo(bytes, 992);
        var path = Path.Combine(dir, name);
        File.WriteAllBytes(path, bytes);
        return path;
    }

    // The module checks the chosen file against the selected terminal (HHT V6 firmware for an
    // HHT V6); a file of another class is refused.
    [Fact]
    public async Task BinFilesModuleValidatesTheChosenBinAgainstTheTerminal()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var terminal = (TerminalDevice)(await new TerminalDevice.Builder().BuildDevice(global::DallaDex.Processing.IDeviceAccess.Create(SerialTerminal(4712)))).Value;
            var module = new BinFilesModule();
            var chosen = typeof(BinFilesModule).GetField("selectedFile", Private)!;

            chosen.SetValue(module, (FilePath)Bin(dir, "hht6.bin", 0x01, 0x01));
            Assert.Equal(new VersionNumber(1, 2, 3), module.GetFirmware(terminal).Value.Version());

            chosen.SetValue(module, (FilePath)Bin(dir, "vertex.bin", 0x03, 0x01));
            Assert.Equal($"Firmware not suited for {terminal}", module.GetFirmware(terminal).Exception.Message);
        }
        finally
        {
            FirmwareClassValidation.StrictValidation = false;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void TheAboutModuleExposesTheChangeLogsVersion()
    {
        var log = new ChangeLog("Handheld Terminal Updater") { { "V1.1.0", [] }, { "V1.0.2", [] } };
        var services = new ServiceCollection();
        new AboutPageUI.Module(log).OnServiceInitialized(services);

        var version = services.BuildServiceProvider().GetRequiredService<AboutPageUI.IVersion>();

        Assert.Equal(("Handheld Terminal Updater", "V1.1.0"), (version.Name, version.Version));
    }
}
