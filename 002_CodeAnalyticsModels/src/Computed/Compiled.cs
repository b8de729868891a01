/*
 * Holds a precomputed list of named expression strings as a JSON constant and turns it back into
 * PropertyLambda objects on request. The constant's root is an object with one Items array whose
 * entries carry Name, Value and ParentClass, which is the shape of CompiledArray<PropertyLambda>,
 * so the NorleRo flattened serializer can read it directly. The two CompiledAttribute types only
 * mark such constants with a date, a source text or a target type, and nothing here reads them
 * back. IsCached is the single entry point and needs no setup beforehand.
 */
using NorleRo.Classes;
using NorleRo.JSON;
using CodeAnalytics.Models;

namespace CodeAnalytics.Models.Computed;

/// <summary>
/// Marks a member with a date and a source string; the primary-constructor parameters are not kept
/// as properties, so they live only in the attribute's metadata.
/// </summary>
public class CompiledAttribute(string date, string source) : Attribute
{
    
}

/// <summary>
/// Generic variant (C# 11 or later) that records the type a marked constant decodes to; it takes
/// only a date, with no source text.
/// </summary>
public class CompiledAttribute<TTarget>(string date) : Attribute
{
    /// <summary>
    /// Set from the type argument, so [Compiled&lt;PropertyLambda[]&gt;(...)] gives Type ==
    /// typeof(PropertyLambda[]); the setter also allows a named attribute argument to replace it.
    /// </summary>
    public Type Type { get; set; } = typeof(TTarget);
}

/// <summary>
/// Has no state beyond the constant, so calls need no ordering.
/// </summary>
public static class LambdaExtractorResults
{
    [Compiled<PropertyLambda[]>("07.06.2024")]
    public const string AppQueries =
"{\"Items\":[{\"Name\":\"DeviceSelected\",\"Value\":\"State.Selected is not null\",\"ParentClass\":\"main\"},{\"Name\":\"DeviceOffline\",\"Value\":\"DeviceSelected \\u0026\\u0026 State.Selected.IsOffline\",\"ParentClass\":\"main\"},{\"Name\":\"NoBackupsRequired\",\"Value\":\"DeviceSelected \\u0026\\u0026 (other.DeviceState.hasFirmwareBug is false || other.DeviceState.HasRestored)\",\"ParentClass\":\"main\"},{\"Name\":\"IsUpdating\",\"Value\":\"other.Update.IsUpdating\",\"ParentClass\":\"main\"},{\"Name\":\"IsBackingUp\",\"Value\":\"other.Backups.IsActive \\u0026\\u0026 other.DeviceActivity.IsRunning\",\"ParentClass\":\"main\"},{\"Name\":\"selectedInBootloader\",\"Value\":\"DeviceSelected \\u0026\\u0026 State.Selected.IsInBootloader\",\"ParentClass\":\"main\"},{\"Name\":\"canPrepareUpdate\",\"Value\":\"DeviceSelected \\u0026\\u0026 nothingIsRunning\",\"ParentClass\":\"main\"},{\"Name\":\"nothingIsRunning\",\"Value\":\"(other.Backups.IsBackup || other.Update.IsUpdating) is false\",\"ParentClass\":\"main\"},{\"Name\":\"canUpdate\",\"Value\":\"selectedInBootloader \\u0026\\u0026 other.Firmware.FirmwareOK\",\"ParentClass\":\"main\"},{\"Name\":\"UpdateFailed\",\"Value\":\"other.Update.IsUpdating \\u0026\\u0026 other.DeviceActivity.HasFailed\",\"ParentClass\":\"main\"},{\"Name\":\"BackupFailed\",\"Value\":\"other.Backups.IsActive \\u0026\\u0026 other.DeviceActivity.HasFailed\",\"ParentClass\":\"main\"},{\"Name\":\"hasFile\",\"Value\":\"State.File.BinFile is not null\",\"ParentClass\":\"firmware\"},{\"Name\":\"invalidFile\",\"Value\":\"State.File.Error is not null\",\"ParentClass\":\"firmware\"},{\"Name\":\"AutoDownload\",\"Value\":\"State.File.AutoDownload\",\"ParentClass\":\"firmware\"},{\"Name\":\"FirmwareOK\",\"Value\":\"AutoDownload || (hasFile \\u0026\\u0026 !invalidFile)\",\"ParentClass\":\"firmware\"},{\"Name\":\"deviceAvailable\",\"Value\":\"other.Main.DeviceSelected\",\"ParentClass\":\"update\"},{\"Name\":\"IsUpdating\",\"Value\":\"State.Activity.Kind == UI.DeviceActivity.kind.Update\",\"ParentClass\":\"update\"},{\"Name\":\"HasBackups\",\"Value\":\"other.DeviceState.HasBackup\",\"ParentClass\":\"update\"},{\"Name\":\"BadFirmware\",\"Value\":\"other.DeviceState.hasFirmwareBug\",\"ParentClass\":\"update\"},{\"Name\":\"Activity\",\"Value\":\"other.DeviceActivity\",\"ParentClass\":\"update\"},{\"Name\":\"IsActive\",\"Value\":\"(IsBackup || IsRestore)\",\"ParentClass\":\"backup\"},{\"Name\":\"IsBackup\",\"Value\":\"State.Activity.Kind == Backup\",\"ParentClass\":\"backup\"},{\"Name\":\"IsRestore\",\"Value\":\"State.Activity.Kind == Restore\",\"ParentClass\":\"backup\"},{\"Name\":\"WaitBootloader\",\"Value\":\"State.breakingChangesDialog \\u0026\\u0026 IsBackup \\u0026\\u0026 other.Main.selectedInBootloader is false\",\"ParentClass\":\"backup\"},{\"Name\":\"HasErrors\",\"Value\":\"IsActive \\u0026\\u0026 other.DeviceActivity.HasError\",\"ParentClass\":\"backup\"},{\"Name\":\"IsEmergencyBackup\",\"Value\":\"IsBackup \\u0026\\u0026 other.DeviceState.MustBackup \\u0026\\u0026 other.DeviceState.HasUpdated\",\"ParentClass\":\"backup\"},{\"Name\":\"Activity\",\"Value\":\"other.DeviceActivity\",\"ParentClass\":\"backup\"},{\"Name\":\"IsActive\",\"Value\":\"State.Activity.Kind != Idle\",\"ParentClass\":\"activity\"},{\"Name\":\"IsRunning\",\"Value\":\"IsActive \\u0026\\u0026 IsDone is false\",\"ParentClass\":\"activity\"},{\"Name\":\"IsDone\",\"Value\":\"IsActive \\u0026\\u0026 State.Activity.Done\",\"ParentClass\":\"activity\"},{\"Name\":\"IsSuccess\",\"Value\":\"IsDone \\u0026\\u0026 HasError is false\",\"ParentClass\":\"activity\"},{\"Name\":\"HasFailed\",\"Value\":\"IsDone \\u0026\\u0026 HasError\",\"ParentClass\":\"activity\"},{\"Name\":\"HasError\",\"Value\":\"State.Activity.Error is not null\",\"ParentClass\":\"activity\"},{\"Name\":\"HasBackup\",\"Value\":\"state.Backup.File is not null\",\"ParentClass\":\"device\"},{\"Name\":\"HasUpdated\",\"Value\":\"state.HasUpdated\",\"ParentClass\":\"device\"},{\"Name\":\"HasRestored\",\"Value\":\"hasFirmwareBug is false \\u0026\\u0026 state.Backup.HasRestored\",\"ParentClass\":\"device\"},{\"Name\":\"UpdateCompleted\",\"Value\":\"state.HasUpdated\",\"ParentClass\":\"device\"},{\"Name\":\"Dismissed\",\"Value\":\"state.Dismissed\",\"ParentClass\":\"device\"},{\"Name\":\"HasError\",\"Value\":\"state.Backup.RestoreError || state.Backup.BackupError\",\"ParentClass\":\"device\"},{\"Name\":\"MustBackup\",\"Value\":\"state.HasFirmwareBug \\u0026\\u0026 HasBackup is false\",\"ParentClass\":\"device\"},{\"Name\":\"CanRecover\",\"Value\":\"HasBackup \\u0026\\u0026 state.Backup.HasRestored is false\",\"ParentClass\":\"device\"},{\"Name\":\"hasBackupError\",\"Value\":\"state.Backup.BackupError\",\"ParentClass\":\"device\"},{\"Name\":\"hasFirmwareBug\",\"Value\":\"state.HasFirmwareBug\",\"ParentClass\":\"device\"},{\"Name\":\"Device\",\"Value\":\"State.Selected\",\"ParentClass\":\"device\"},{\"Name\":\"state\",\"Value\":\"Device.State\",\"ParentClass\":\"device\"}]}";
    /// <summary>
    /// Returns true with the parsed entries when the JSON decodes, and otherwise false with an
    /// empty array; the constant is parsed on every call, and no result is kept between calls.
    /// </summary>
    public static bool IsCached(string field, out PropertyLambda[] array)
    {
        // Deserializes into the CompiledArray wrapper because the JSON root is an object holding
        // Items, not a bare array; the Failable result carries a Success flag alongside the Value.
        Failable<CompiledArray<PropertyLambda>> failable = JSONSerializer.Flattened.Deserialize<CompiledArray<PropertyLambda>>(AppQueries);
        if (failable.Success)
        {
            // Only the Items array is handed out, and the wrapper is dropped.
            array = failable.Value.Items;
            return true;
        }
        // The out parameter must be assigned on every path, so failure yields an empty array
        // rather than null, and callers can iterate without a null check.
        array = [];
        return false;
    }
}
