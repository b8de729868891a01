using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Devices;
using IxdaVel;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.Keyfiles;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Types;
using RTA.Handles;

namespace FrontEndApps.Tests.RTA;

/// <summary>
/// The device registration, the device lists, the driver and the key-file check are process-wide,
/// so the tests that drive the programs' own classes run alone, after the parallel ones.
/// </summary>
[CollectionDefinition(nameof(ProgramJobs), DisableParallelization = true)]
public class ProgramJobs { }

[Collection(nameof(ProgramJobs))]
public class RtaJobTests
{
    // The RTA lists the transmitters the registration announces, and drops a wired one that is
    // unplugged.
    [Fact]
    public async Task TheAppContextsTransmitterListFollowsTheRegistration()
    {
        var context = new global::RTA.AppContext();
        var transmitter = new ReleaseTransmitter(new HardwareIdentifier(7, DRANOVEXDeviceType.Release_Transmitter, CommType.USB, new CommIdentifier()), new SoftwareIdentifier(7));

        DeviceRegistrationStub.ConnectionEventStub.OnNext(new(transmitter, DeviceStatus.Connected));
        for (int i = 0; i < 500 && !context.ReleaseTransmitters.Value.Contains(transmitter); i++) await Task.Delay(20);
        Assert.Contains(transmitter, context.ReleaseTransmitters.Value);

        DeviceRegistrationStub.ConnectionEventStub.OnNext(new(transmitter, DeviceStatus.Disconnected));
        for (int i = 0; i < 500 && context.ReleaseTransmitters.Value.Contains(transmitter); i++) await Task.Delay(20);
        Assert.DoesNotContain(transmitter, context.ReleaseTransmitters.Value);
    }

    // A release transmitter on USB (VID 274E, PID C012), as the driver's scan identifies it,
    // passes the filter the RTA sets and reaches its transmitter builder.
    [Fact]
    public void AUsbReleaseTransmitterPassesTheFilterAndTheTransmitterBuilder()
    {
        _ = new global::RTA.AppContext();
        var scan = typeof(DriverAPI).Assembly.GetType("IxdaVel.DeviceRegistration")!.GetMethod("IsSynenexDevice")!;
        var transmitter = ((Failable<HardwareIdentifier>)scan.Invoke(null, [new CommIdentifier { VendorID = 0x274E, ProductID = 0xC012, CommType = CommType.USB }])!).Value;

        Assert.True(DeviceRegistration.DeviceFilter.IsValid(transmitter));
        Assert.True(new ReleaseTransmitterBuilder().CanBuild(transmitter));
    }

    static void InKeyFileFolder(Action<string> test)
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        try { test(dir); }
        finally { Directory.Delete(dir, true); }
    }

    // Refresh lists the key files that appeared in a folder since it was added (a mock key file,
    // listed only while the test allows mocks); removing the folder drops its key files.
    [Fact]
    public void KeyFileFoldersAreAddedRefreshedAndRemoved() => InKeyFileFolder(dir =>
    {
        var handle = new KeyFileHandle("FrontEndApps.Tests");
        handle.AddFolders([dir]);
        Assert.Equal(dir, (string)handle.KeyFileFolders.Value.Single().Location);

        KeyFileVerification.AllowMock = true;
        try
        {
            File.WriteAllText(Path.Combine(dir, "4711.keyx"), "4711");
            handle.Refresh();
        }
        finally { KeyFileVerification.AllowMock = false; }
        Assert.Equal(4711u, handle.Keyfiles.Value.Single().DeviceID);

        handle.RemoveFolder(handle.KeyFileFolders.Value.Single());
        Assert.Empty(handle.KeyFileFolders.Value);
        Assert.Empty(handle.Keyfiles.Value);
    });

    // A key file whose signature does not verify is not listed, though its folder is.
    [Fact]
    public void AKeyFileFailingVerificationIsNotListed() => InKeyFileFolder(dir =>
    {
        File.WriteAllText(Path.Combine(dir, "4712.keyx"), "<keyfile><collar ID=\"4712\"/><key>AAAA</key></keyfile>");
        var handle = new KeyFileHandle("FrontEndApps.Tests");

        handle.AddFolders([dir]);

        Assert.Single(handle.KeyFileFolders.Value);
        Assert.Empty(handle.Keyfiles.Value);
        Assert.False(handle.IsKeyfile(4712u, out _));
    });
}
