/*
 * Backup data and update-state data each get three sealed types: a repository, a storage class
 * whose methods hand straight on to the AppStorage base, and a provider that exposes its own
 * repository. Each provider instance creates its own repository when it is built.
 */
using HandheldUpdateApp.Domain;
using System.Dynamic;
using DallaDex.Classes;
using DallaDex.DataAccess;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace HandheldUpdateApp.Classes;

public sealed class BackupRepository : DataRepository
{
    public BackupRepository()
    {
    }


}

public sealed class BackupStorage : AppStorage, IBackupStorage
{
    /// <summary>
    /// The generic argument picks which provider type the data folder is looked up for.
    /// </summary>
    public bool HasBackupStorage(out Folder path) => this.TryGetDataFolder<BackupProvider>(out path);

    public bool LoadBackups(BackupProvider content) => base.LoadData(content);

    public bool SaveBackups(BackupProvider content, bool saveAs = false) => base.SaveData(content, saveAs);
}

public sealed class BackupProvider : DataProvider, IBackupProvider
{
    public IDataRepository Backups => repository;

    public bool ResetRequired { get; set; }

    /// <summary>
    /// Backups returns this same instance, so whatever the storage loads into the provider is
    /// reached through it.
    /// </summary>
    private protected override IDataRepository repository { get; } = new BackupRepository();
}

public sealed class UpdateRepository : DataRepository
{
}

public sealed class UpdateStorage : AppStorage, IUpdateStorage
{
    public bool HasUpdateStorage(out Folder path) => this.TryGetDataFolder<UpdateProvider>(out path);

    public bool LoadUpdateData(UpdateProvider content) => base.LoadData(content);

    public bool SaveUpdateData(UpdateProvider content, bool saveAs = false) => base.SaveData(content, saveAs);
}

public sealed class UpdateProvider : DataProvider, IUpdateProvider
{
    public IDataRepository UpdateState => repository;
    public bool SaveState { get; set; }
    /// <summary>
    /// Each UpdateProvider gets a fresh UpdateRepository, and UpdateState exposes that one
    /// instance.
    /// </summary>
    private protected override IDataRepository repository { get; } = new UpdateRepository();
}
