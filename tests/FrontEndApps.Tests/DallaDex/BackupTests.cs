using DallaDex.DataAccess;
using DallaDex.FileIO;
using NorleRo.FileSystem;

namespace FrontEndApps.Tests.DallaDex;

public class BackupTests
{
    // NorleRo's path helpers take the folder from a path's separators, so the backups sit in a
    // fresh folder under the working directory, named by a relative path.
    static string newFolder() => Directory.CreateDirectory("backup-" + Guid.NewGuid().ToString("N")).Name;

    // A terminal backup names its collar files relative to its own folder; a collar whose file is
    // missing comes back as a failed token, which the restore must see as failed to skip it.
    [Fact]
    public void ProviderReadsStoredCollarsBesideTheBackupAndFailsMissingOnes()
    {
        var folder = newFolder();
        var collar = new TerminalBackup.StoredCollar
        {
            CollarID = 7,
            Data = [new DeviceBackup.StoredData { Type = 1, Data = [1, 2, 3] }]
        };
        // The provider looks for the collar file where the folder's CreatePath puts it.
        File.WriteAllText(new Folder(folder).CreatePath("c7.json"),
            JsonFile.Serializer.Serialize(collar, typeof(TerminalBackup.StoredCollar)));

        var backup = new TerminalBackup();
        backup.Device.DeviceID = 42;
        backup.StoredCollars.Add(new() { CollarID = 7, Reference = "c7.json" });
        backup.StoredCollars.Add(new() { CollarID = 8, Reference = "c8.json" });
        FilePath backupPath = Path.Combine(folder, "terminal.json");
        Assert.True(StorageFormat.JSON.Store(backupPath, backup).Success);

        var files = new TerminalBackupProvider(backupPath).GetBackup(null);

        Assert.True(files.Success);
        Assert.Equal(42u, files.Value.BackupFile.Device.DeviceID);
        var tokens = files.Value.StoredCollars.ToList();
        Assert.Equal(new uint[] { 7, 8 }, tokens.Select(t => t.CollarID));
        Assert.True(tokens[0].Success);
        Assert.Equal(new byte[] { 1, 2, 3 }, tokens[0].Content.Data.Single().Data);
        Assert.False(tokens[1].Success);
        Assert.Null(tokens[1].Content);
    }

    // The hashed format stores the SHA of the backup's key; a file whose key fields were changed
    // afterwards no longer reads.
    [Fact]
    public void HashedBackupRejectsAChangedFile()
    {
        FilePath path = Path.Combine(newFolder(), "terminal.json");
        var backup = new TerminalBackup();
        backup.Device.DeviceID = 42;
        backup.Config.Factory = [1, 2, 3, 4];

        Assert.True(StorageFormat.SHACrypto.Store(path, backup).Success);
        Assert.True(StorageFormat.SHACrypto.Read<TerminalBackup>(path).Success);

        backup.Device.DeviceID = 43;
        StorageFormat.JSON.Store(path, backup);
        Assert.False(StorageFormat.SHACrypto.Read<TerminalBackup>(path).Success);
    }
}
