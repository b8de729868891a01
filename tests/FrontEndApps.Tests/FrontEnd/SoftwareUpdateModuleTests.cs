/*
 * Checks when SoftwareUpdateModule.Updater reports HasValue, using Candidate to build one from a
 * current version, a newest version and an updater path.
 */
using DallaDex.AppInstaller.GitPackages;
using DallaDex.DevOps.Classes;
using FrontEnd.Modules.Modules;

namespace FrontEndApps.Tests.FrontEnd;

public class SoftwareUpdateModuleTests
{
    static SoftwareUpdateModule.Updater Candidate(string current, string newest, string updaterPath) => new()
    {
        Arguments = new() { Name = "app", CurrentVersion = current, UpdateVersion = newest },
        Client = new SoftwareUpdateClient
        {
            State = new() { ApplicationName = "app", PackageName = "app", Repo = GitPackages.Repository.DefaultReadOnly, CurrentVersion = current }
        },
        UpdaterPath = updaterPath
    };

    [Fact]
    public void An_update_is_offered_only_for_a_newer_version_with_an_updater_on_disk()
    {
        // GetTempFileName creates the file, so the updater exists on disk until the finally
        // deletes it.
        var updater = Path.GetTempFileName();
        try
        {
            // V1.0.2 to V1.1.0 is newer and the file exists, so it is offered. Equal or older
            // versions, or the path with ".missing" appended, are not offered.
            Assert.True(Candidate("V1.0.2", "V1.1.0", updater).HasValue);
            Assert.False(Candidate("V1.1.0", "V1.1.0", updater).HasValue);
            Assert.False(Candidate("V1.2.0", "V1.1.0", updater).HasValue);
            Assert.False(Candidate("V1.0.2", "V1.1.0", updater + ".missing").HasValue);
        }
        finally { File.Delete(updater); }
    }
}
