/*
 * Exercises the handheld updater's firmware update flow and its package lookups against real
 * objects rather than mocks. UpdateProgressTests builds a TerminalUpdater with its non-public
 * appstate and packages handles set by reflection, then lets the state initialize with that view.
 * It drives the update module's private runUpdate through a DeviceStream that the test itself
 * completes or fails. PackageServerTests starts the package server stub on a loopback port for
 * each test instance and points GITLAB_API_ROOT at it. It writes index and binary files into a
 * temporary folder that the stub serves and removes the folder on Dispose.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using DallaDex.AppInstaller.GitPackages;
using DallaDex.DevOps.Classes;
using DallaDex.Processing;
using Fronend.Modules;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using HandheldUpdateApp.UI;
using LanmeDex;
using LanmeDex.FirmwareFiles;
using LanmeDex.Types;
using Microsoft.Extensions.DependencyInjection;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Tracing;
using NorleRo.Types;
using TerminalDevice = HandheldUpdateApp.Classes.TerminalDevice;

namespace FrontEndApps.Tests.HandheldUpdateApp;

/// <summary>
/// The updater view and its modules joined as the program joins them: the view's injected handles set
/// as Blazor injects them, the modules initialized with the view.
/// </summary>
public class UpdateProgressTests
{
    /// <summary>
    /// The handles are injected before OnComponentInitialized, so the state is initialized with a
    /// view whose appstate and packages are already in place.
    /// </summary>
    internal static TerminalUpdater View(AppStateHandle state, FirmwarePackageProvider? packages = null)
    {
        var view = new TerminalUpdater();
        Inject(view, "appstate", state);
        Inject(view, "packages", packages);
        state.OnComponentInitialized(view);
        return view;
    }

    /// <summary>
    /// GetProperty returns null for a renamed or missing property, and the null-forgiving operator
    /// turns that into a NullReferenceException instead of a silently skipped injection.
    /// </summary>
    static void Inject(object target, string name, object? value)
        => target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, value);

    /// <summary>
    /// A mock USB terminal at firmware 1.0.0 on a PCB of type handheld terminal, major 6, matching
    /// the HHTV6 key the package server tests serve.
    /// </summary>
    internal static TerminalDevice Terminal() => new(DRANOVEXDevice.Mock(DRANOVEXDeviceType.Handheld_Terminal, CommType.USB))
    {
        PCBType = TypePCB.HHTV6,
        FirmwareVersion = new VersionNumber(1, 0, 0),
        SoftwareIdentifier = new SoftwareIdentifier(5) { PCB = new PCBType(DRANOVEXDeviceType.Handheld_Terminal, new VersionNumber(6, 0, 0)) },
    };

    [Fact]
    public async Task The_update_is_the_activity_while_it_runs_and_ends_failed_or_succeeded()
    {
        var state = new AppStateHandle();
        // The module type is looked up by name and created with nonPublic set to true, so a
        // non-public constructor is accepted.
        var module = (AppModule)Activator.CreateInstance(typeof(TerminalUpdater).Assembly.GetType("HandheldUpdateApp.Modules.FirmwareUpdateModule")!, true)!;
        module.OnComponentInitialized(View(state));
        // runUpdate takes the device and a factory for its stream; each run hands over a stream
        // the test controls, so progress, failure and completion happen exactly when the asserts
        // need them.
        var run = module.GetType().GetMethod("runUpdate", BindingFlags.Instance | BindingFlags.NonPublic)!;
        var device = Terminal();
        state.Value.Selected = device;

        var failing = new DeviceStream(IEventSource.Create("test"), device);
        var failed = (Task<Failable>)run.Invoke(module, [device, (Func<TerminalDevice, IDeviceStream>)(_ => failing)])!;
        // A single progress event (1 of 10) is enough for the state to report an update in
        // progress and to show the progress page.
        failing.OnNext(new Progress { Current = 1, End = 10 });
        Assert.True(state.Query.Update.IsUpdating && state.Query.Pages.Progress);
        // Failing the stream ends the task as Failed, flags the main page with UpdateFailed and
        // carries the exception message into the activity's error.
        failing.SetFailed(new Exception("write failed"));
        Assert.True((await failed).Failed);
        Assert.True(state.Query.Main.UpdateFailed);
        Assert.Equal("write failed", state.Value.Activity.Error);

        // The same module and state are reused after the failure, so the second run also checks
        // that a new update replaces the failed activity.
        var succeeding = new DeviceStream(IEventSource.Create("test"), device);
        var succeeded = (Task<Failable>)run.Invoke(module, [device, (Func<TerminalDevice, IDeviceStream>)(_ => succeeding)])!;
        Assert.True(state.Query.Update.IsUpdating && state.Query.DeviceActivity.IsRunning);
        // Completing without any progress event still yields success and marks the device as
        // updated.
        succeeding.SetCompleted();
        Assert.True((await succeeded).Success);
        Assert.True(state.Query.DeviceActivity.IsSuccess && device.State.HasUpdated);
    }

    [Fact]
    public void Without_a_package_index_the_device_is_not_on_the_newest_version()
    {
        var state = new AppStateHandle();
        // The provider has a package name but is never initialized, so it has no index;
        // deviceOnNewestVersion must then read false.
        var view = View(state, new FirmwarePackageProvider { PackageName = "terminal_update_app" });
        state.Value.Selected = Terminal();

        var onNewest = typeof(TerminalUpdater).GetProperty("deviceOnNewestVersion", BindingFlags.Instance | BindingFlags.NonPublic)!;
        Assert.False((bool)onNewest.GetValue(view)!);
    }

    [Fact]
    public void Each_app_state_reads_its_own_activity_when_two_exist()
    {
        // Two separate Binding instances: each AppQueries must answer from its own binding's
        // Activity, not from a shared one.
        var updating = new AppQueries(new TerminalUpdater.Binding { Activity = new() { Kind = DeviceActivity.kind.Update } });
        var idle = new AppQueries(new TerminalUpdater.Binding());

        Assert.True(updating.Pages.Progress);
        Assert.False(idle.Pages.Progress);
    }
}

/// <summary>
/// The package server stand-in (stubs/PackageServer) on a free loopback port, the programs pointed at
/// it through GITLAB_API_ROOT; the tests of this class run one after the other.
/// </summary>
public sealed class PackageServerTests : IDisposable
{
    /// <summary>
    /// A fresh temporary folder per test instance; Dispose deletes it recursively.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly IDisposable server;

    public PackageServerTests()
    {
        // Binding to port 0 lets the system pick a free port; the listener is stopped again so the
        // stub can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = PackageServer.Server.Start(folder, port);
        // The programs under test get the stub's base URL with the /api/v4 path appended.
        Environment.SetEnvironmentVariable("GITLAB_API_ROOT", $"http://127.0.0.1:{port}/api/v4");
    }

    public void Dispose()
    {
        // Cleared so that later code in the process does not reach this instance's server.
        Environment.SetEnvironmentVariable("GITLAB_API_ROOT", null);
        server.Dispose();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Files go under package/all/file, the layout the stub serves from the folder.
    /// </summary>
    void Serve(string package, string file, byte[] content)
    {
        Directory.CreateDirectory(Path.Combine(folder, package, "all"));
        File.WriteAllBytes(Path.Combine(folder, package, "all", file), content);
    }

    /// <summary>A handheld terminal V6 firmware binary, version 1.2.3 (see LanmeDex/FirmwareFileTests).</summary>
    static byte[] TerminalFirmware()
    {
        var bytes = new byte[1024];
        // 32 footer bytes written at offset 992 (1024 − 32): two class bytes, date, version 1.2.3,
        // an eight-byte description, four zero CRC bytes and twelve reserved 0xFF bytes.
        byte[] footer = [0x01, 0x01, 24, 5, 17, 1, 2, 3, .. "Release1"u8, 0, 0, 0, 0, .. Enumerable.Repeat((byte)0xFF, 12)];
        footer.CopyTo(bytes, 992);
        return bytes;
    }

    [Fact]
    public async Task The_firmware_provider_finds_downloads_and_validates_the_newest_firmware_of_a_board()
    {
        // The index maps board key HHTV6 to version V1.2.3 and the binary's path.
        Serve("terminal_update_app", "index.json", """{"Files":[{"key":"HHTV6","version":"V1.2.3","path":"HHTV6.bin"}]}"""u8.ToArray());
        Serve("terminal_update_app", "HHTV6.bin", TerminalFirmware());
        var provider = new FirmwarePackageProvider { PackageName = "terminal_update_app" };
        var state = new AppStateHandle();
        // Service setup comes before component initialization, the order the program uses.
        provider.OnServiceInitialized(new ServiceCollection());
        provider.OnComponentInitialized(UpdateProgressTests.View(state, provider));
        var device = UpdateProgressTests.Terminal();

        // Polls up to 500 × 50 ms = 25 s for the provider's index fetch to set
        // OnlineRecourcesAvailable; if it never arrives, the following assert fails.
        for (int i = 0; i < 500 && !state.Value.OnlineRecourcesAvailable; i++) await Task.Delay(50);
        Assert.True(state.Value.OnlineRecourcesAvailable);
        Assert.Equal(new VersionNumber(1, 2, 3), provider.LatestVersion(device).Value);
        // The version checked next is read from the downloaded binary's footer, so this also
        // proves the download passed validation.
        var firmware = await provider.FetchFirmware(device);
        Assert.True(firmware.Success);
        Assert.Equal(new VersionNumber(1, 2, 3), firmware.Value.Version());
    }

    [Fact]
    public async Task The_software_update_check_reads_the_release_of_the_package_index()
    {
        // The served release V1.2.0 is newer than the CurrentVersion V1.1.0 given below, so an
        // update must be reported.
        Serve("app", "index.json", """{"CurrentVersion":{"version":"V1.2.0","date":"2025-07-09","path":"app.zip","exe":"app.exe"}}"""u8.ToArray());
        var arguments = new SoftwareUpdateClient.Arguments { ApplicationName = "app", PackageName = "app", Repo = GitPackages.Repository.DefaultReadOnly, CurrentVersion = "V1.1.0" };

        var ready = await SoftwareUpdateClient.Create(arguments, out _).AwaitValue();

        Assert.True(ready.Success);
        Assert.Equal(new VersionNumber(1, 2, 0), ready.Value.UpdateVersion);
        Assert.True(ready.Value.NewerVersionAvailable);
    }
}
