/*
 * Tracks per-device update and backup outcomes. UpdateStateModule records the old and new firmware
 * versions and resets them when an update fails. BackupStateModule fills four dictionaries keyed
 * by device ID: the collars on the device before a backup, the newest backup file, the collars
 * inside that file, and the collars on the device after a restore. HasState turns these into
 * backup and restore validations.
 */
using System.Collections.Generic;
using System.Linq;
using HandheldUpdateApp.Classes;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.DataAccess;
using DallaDex.FileIO;
using DallaDex.Processing;
using IxdaVel.API;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace HandheldUpdateApp.Domain;
internal class UpdateStateModule : TerminalUpdaterModule, AppHandles.UpdateLog
{
    public void Finished(TerminalDevice device, Failable result)
    {
        if (result.Failed)
        {
            // A failed update replaces the update state, dropping the versions set in Started.
            device.State.Update = new();
        }
    }

    public void Started(TerminalDevice device, Firmware content)
    {
        // The version is captured before the flash so the old one stays known afterwards.
        device.State.Update.PreviousFirmware = device.FirmwareVersion;
        device.State.Update.CurrentFirmware = content.Version();
    }
}




internal class BackupStateModule : TerminalUpdaterModule, AppHandles.BackupLog, AppHandles.BackupState
{
    public override void OnServiceInitialized(IServiceCollection services)
    {
        // This same instance is served as the BackupLog handle, so the calls it receives reach the
        // dictionaries below.
        services.AddSingleton<AppHandles.BackupLog>(this);
        base.OnServiceInitialized(services);
    }

    private readonly Dictionary<int, FilePath> backupLocation = [];
    private readonly Dictionary<int, Selection> presentOnDevice = [];
    private readonly Dictionary<int, Selection> presentInBackupFile = [];
    private readonly Dictionary<int, Selection> recoveredOnDevice = [];

    private static TerminalBackupFileHandle fileReader = new();

    public async Task SartedBackup(TerminalDevice device)
    {
        // Only the first successful read per device is kept. A failed read stores nothing, so the
        // next backup tries again.
        if (!presentOnDevice.ContainsKey(device.ID))
        {
            var selection = await readOutStoredCollars(device);
            if (selection.Success){
                presentOnDevice.AddOrUpdate(device.ID, selection);
            }
        }
    }
    private async Task<Failable<Selection>> readOutStoredCollars(TerminalDevice device)
    {
        var deviceList = await HardwareDeviceAccess.Call<ByteArray>(device, api => api.GetDeviceList(device));
        if (deviceList.Failed)
        {
            return deviceList.Exception;
        }
        // The first item of each extracted tuple is taken as the collar ID.
        return CollarList.ExtractCollarIDs((ByteArray)deviceList).Select(l => l.Item1).AsSelection();

    }

    [Inject]
    public IBackupStorage storage { get; set; }

    /// <summary>
    /// Records the newest terminal backup file of the device and the collars stored in it, read
    /// in the storage's own format. Failed backups leave any earlier record untouched.
    /// </summary>
    public Task FinishedBackup(TerminalDevice device, Failable result)
    {
        // Nothing is recorded when storage is not the file-based BackupStorage.
        if (result.Failed || storage is not BackupStorage files)
        {
            return Task.CompletedTask;
        }
        // Files are matched by DeviceID, while the dictionaries use ID. For example, DeviceID 42
        // matches names beginning "___42_", and the newest by write time wins.
        var latest = files.StorageRoot.IterateFilesRecursivlyWithExtension(".TerminalBackup")
            .Where(f => f.FileName(false).StartsWith($"___{device.DeviceID}_"))
            .OrderByDescending(f => File.GetLastWriteTime(f))
            .FirstOrDefault();
        if (latest is null)
        {
            return Task.CompletedTask;
        }
        backupLocation.AddOrUpdate(device.ID, latest);
        // If reading fails, the location is still recorded, so the report falls back to "Empty
        // backup file" or an older collar list.
        var backup = files.StorageFormat.Read<TerminalBackup>(latest);
        if (backup.Success)
        {
            presentInBackupFile.AddOrUpdate(device.ID, backup.Value.StoredCollars.Select(c => c.CollarID).AsSelection());
        }
        return Task.CompletedTask;
    }

    public async Task FinishedRecover(TerminalDevice device, Failable result)
    {
        if (result.Failed)
        {
            return;
        }
        var collarList = await readOutStoredCollars(device);
        if (collarList.Success)
        {
            recoveredOnDevice.AddOrUpdate(device.ID, collarList);
        }
    }

    public bool HasState(TerminalDevice device, out TerminalUpdateState.DeviceBackup backup)
    {
        // Simulated runs report whatever the device's state already holds.
        if (DebuggerHandler.IsSimulated)
        {
            backup = device.State.Backup;
            return true;
        }
        // Assigned first so the out value is set on the false path too.
        backup = new();
        if (!backupLocation.TryGetValue(device.ID, out var file)) return false;

        backup = new()
        {
            File = file,
            BackupValidation = backupReport(device),
            RestoreValidation = recoveryReport(device),
        };
        return true;
    }

    private Validation backupReport(TerminalDevice device)
    {
        // Bool and string both convert to Validation: true passes, and a string is the failure
        // text.
        if (DebuggerHandler.ConsentBackups)
            return true;
        if (!backupLocation.ContainsKey(device.ID))
            return "Backup file not found";

        var found = presentOnDevice.TryGetValue(device.ID, out var stored);
        var hasBackup = presentInBackupFile.TryGetValue(device.ID, out var backedUp);

        // Checks run in this order: no device read, no file contents, identical sets pass, and
        // otherwise the device's collars are filtered by the backed-up ones and reported.
        return !found ? "No recording of stored Collars found"
            : !hasBackup ? "Empty backup file"
                : stored.IsEqualSelection(backedUp) ? true
                    : reportMissing(stored.Filter(backedUp), "has no backup", "have no backups");
    }



    private Validation recoveryReport(TerminalDevice device)
    {
        if (DebuggerHandler.ConsentRecovery)
            return true;
        // No backup or no restore yet leaves RestoreValidation null rather than failed.
        if (!backupLocation.ContainsKey(device.ID))
            return null!;
        if (!recoveredOnDevice.TryGetValue(device.ID, out var recovered))
            return null!;

        var found = presentOnDevice.TryGetValue(device.ID, out var stored);
        var hasBackup = presentInBackupFile.TryGetValue(device.ID, out var backedUp);

        return !found ? "No recording of stored Collars found"
            : !hasBackup ? "Empty backup file"
                : recovered.IsEqualSelection(backedUp) ? true
                    : reportMissing(backedUp.Filter(recovered), "has not been recovered", "have not been recovered");
    }

    /// <summary>
    /// For example, [7] gives "Collar 7 has no backup", [3, 9] gives "Collars 3 and 9 have no
    /// backups", and four collars give "4 collars have no backups". An empty selection falls to the
    /// count case.
    /// </summary>
    private Validation reportMissing(Selection missing, string singular, string plural)
    {
        var collars = missing.ToArray();
        return collars switch
        {
            [var one] => $"Collar {one} {singular}",
            [var one, var two] => $"Collars {one} and {two} {plural}",
            _ => $"{collars.Length} collars {plural}"
        };
    }
}
