using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using Microsoft.Extensions.DependencyInjection;
using DallaDex.DataAccess;
using NorleRo.FileSystem;

namespace HandheldUpdateApp.Modules.Domain;

internal class BackupRepositoryModule : TerminalUpdaterModule
{
    public bool UseCrypto { get; set; }

    public FilePath BackupFolder { get; set; } = (FilePath)"";

    public override void OnServiceInitialized(IServiceCollection services)
    {
        // Storage and provider get the same format, so backups are read back in the format they
        // were written in.
        var format = UseCrypto ? StorageFormat.SHACrypto : StorageFormat.JSON;
        root = (Folder)BackupFolder;
        var storage = new BackupStorage() { StorageRoot = root, StorageFormat = format };
        var provider = new BackupProvider() { repository = new Indexed(repository, root), StorageFormat = format };
        // These are singletons, so every consumer shares them. UseCrypto and BackupFolder must be
        // set before OnServiceInitialized runs, because later changes reach neither object.
        services.AddSingleton<IBackupProvider>(provider);
        services.AddSingleton<IBackupStorage>(storage);
    }

    private readonly BackupRepository repository = new();
    private Folder root;

    public override void OnServiceInvoked(IServiceProvider services)
    {
        base.OnServiceInvoked(services);
        // Backup folders that an earlier run left without files go at start.
        repository.Clean(root);
    }

    /// <summary>
    /// The provider looks backups up through this view, which indexes the backup folder again on
    /// each look-up, so a backup written in this session can be restored.
    /// </summary>
    private sealed class Indexed(BackupRepository repository, Folder root) : BackupRepository.IResult
    {
        public IEnumerable<BackupRepository.Backup> Stored
        {
            get
            {
                repository.Parse(root);
                return repository.Stored;
            }
        }
    }
}
