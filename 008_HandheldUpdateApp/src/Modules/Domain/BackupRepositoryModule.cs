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
        var repository = new BackupRepository();
        var storage = new BackupStorage() { StorageRoot = (Folder)BackupFolder, StorageFormat = format };
        var provider = new BackupProvider() { repository = repository, StorageFormat = format };
        // These are singletons, so every consumer shares them. UseCrypto and BackupFolder must be
        // set before OnServiceInitialized runs, because later changes reach neither object.
        services.AddSingleton<IBackupProvider>(provider);
        services.AddSingleton<IBackupStorage>(storage);
    }

    public override void OnServiceInvoked(IServiceProvider services)
    {
        base.OnServiceInvoked(services);
    }
}
