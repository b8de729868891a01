using CoreLib.Networking;
using DallaDex.DevOps.Classes;
using NorleRo.Interfaces;

namespace FrontEndApps.Tests.DallaDex;

public class SelfUpdateTests
{
    // The self-update hand-over: the updater rejects arguments whose source folder does not exist,
    // and the client must then report the failure instead of going on to close the application.
    [Fact]
    public async Task ClientFailsWhenTheUpdaterRejectsTheArguments()
    {
        var name = "update-" + Guid.NewGuid().ToString("N");
        var clientSide = ProcessPipe.Open(name, TimeSpan.FromSeconds(5));
        var updater = new SoftwareUpdateInstaller().InstallPackage(name);

        var pipe = await clientSide.AwaitValue();
        Assert.True(pipe.Success);
        var missing = Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N"));
        var arguments = new SoftwareUpdateProtocol.UpdateArguments
        {
            Version = new() { Current = "1.0.0", Next = "1.1.0" },
            ExecutableName = new() { SourcePath = Path.Combine(missing, "app.exe"), TargetPath = Path.Combine(Path.GetTempPath(), "app.exe") },
            SourceFolder = missing,
            TargetFolder = Path.GetTempPath(),
        };

        using var channel = pipe.Value.WithJsonProtocol(SoftwareUpdateProtocolJSONSerializer.Serializer);
        var result = await new SoftwareUpdateProtocol.Client().InitUpdater(channel, arguments);

        Assert.False(result.Success);
        Assert.False((await updater).Success);
    }
}
