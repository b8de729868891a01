/*
 * Turns the TerminalUpdater binding into named boolean queries, grouped into nested query objects
 * that are joined through a shared AppQueries. The constructor first points each group's other
 * back at the owning AppQueries, and only then hands each group the binding, if one is given.
 * Every property is computed from the live binding when it is read. Most properties combine
 * several groups, for example Main.UpdateFailed uses both Update and DeviceActivity.
 * AppStateHandle builds the binding and its AppQueries when its module initializes. About 50 ms
 * later it raises a change notification from the thread pool.
 */
using NorleRo.Reactive;
using HandheldUpdateApp.Classes;
using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;
using NorleRo.Interfaces;
using HandheldUpdateApp.Domain;
using Fronend.Modules;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using HandheldUpdateApp.UI;
using NorleRo.Reflexion;

namespace HandheldUpdateApp.UI;
public sealed class AppQueries {

    /// <summary>
    /// With a null state the groups are linked to each other but get no state; AppStateHandle uses
    /// this for its placeholder before initialization.
    /// </summary>
    public AppQueries(TerminalUpdater.Binding? state = null){

        // Every nested query reads its siblings through its own other, which points at the
        // AppQueries that owns it.
		foreach (var query in GetType().GetPublicPropertyValues<query>(this))
			query.other = this;

		if(state is null) return;
		foreach (var query in GetType().GetPublicPropertyValues<query>(this))
			query.SetState(state);
    }

    public class query : Query<TerminalUpdater.Binding> {
        /// <summary>
        /// The owning AppQueries constructor sets this to itself.
        /// </summary>
        internal AppQueries other {get;set;} = null!;
    }

    public main Main { get; set; } = new();
    public class main : query {

        public bool DeviceSelected => State.Selected is not null;
        public bool DeviceOffline => DeviceSelected && (State.Selected.IsOffline);

        /// <summary>
        /// Example: WantsBackup false and UpdateCompleted true gives true; WantsBackup true always
        /// gives false.
        /// </summary>
        public bool SkippedBackup => !other.DeviceState.WantsBackup && (other.DeviceState.UpdateCompleted || other.Main.IsUpdating);
        public bool NoBackupsRequired => DeviceSelected;

		public bool IsUpdating  => other.Update.IsUpdating;
        public bool IsBackingUp => other.Backups.IsActive && other.Backups.IsBackup;
        public bool selectedInBootloader => DeviceSelected && State.Selected.IsInBootloader;
        /// <summary>
        /// True only when a device is selected that is neither offline nor in its bootloader.
        /// </summary>
        public bool onlineInFirmware 	 => DeviceSelected && !(DeviceOffline || selectedInBootloader);

        public bool canPrepareUpdate => DeviceSelected && nothingIsRunning;
        private bool nothingIsRunning{
            get{
                return !(other.Backups.IsBackup || other.Update.IsUpdating);
            }
        }
        public bool canUpdate => selectedInBootloader && other.Firmware.FirmwareOK;
        /// <summary>
        /// True only after an Update activity has finished with an error; an update that is still
        /// running reports false.
        /// </summary>
        public bool UpdateFailed{
            get{
                return other.Update.IsUpdating && other.DeviceActivity.HasFailed;
            }
        }
        public bool BackupFailed{
            get{
                return other.Backups.IsActive && other.DeviceActivity.HasFailed;
            }
        }
    } 

    public navigation Pages { get; set; } = new();
    public class navigation : query {
        /// <summary>
        /// Idle activity combined with a selected device; both Welcome and UpdateCompleted depend
        /// on it and exclude each other through DeviceState.UpdateCompleted.
        /// </summary>
        private bool noActivity => other.Main.DeviceSelected && !other.DeviceActivity.IsActive;

        public bool Welcome => noActivity && !other.DeviceState.UpdateCompleted;
        public bool UpdateCompleted => noActivity && other.DeviceState.UpdateCompleted;
        public bool Progress => other.DeviceActivity.IsRunning;
        /// <summary>
        /// Summary can only be true when Welcome is true.
        /// </summary>
        public bool Summary => Welcome && other.DeviceState.Dismissed;
    }

    public firmware Firmware { get; set; } = new();
    public class firmware : query {
        public bool hasFile => State.File.BinFile is not null;
        public bool invalidFile => State.File.Error is not null;
        public bool AutoDownload => State.OnlineRecourcesAvailable && State.File.AutoDownload;
        /// <summary>
        /// Example: AutoDownload off, BinFile set and Error null gives true; if Error is set, only
        /// AutoDownload can make it true.
        /// </summary>
        public bool FirmwareOK => AutoDownload || (hasFile && !invalidFile);

        public string PCBFirmwareType(TerminalDevice dev) => dev.TerminalPCBName();

        public string PackageName(TerminalDevice dev) => dev.WebsitePackageName();
    }

    public update Update { get; set; } = new();
    public class update : query {
        public bool deviceAvailable => other.Main.DeviceSelected;
        /// <summary>
        /// Update, Backup and Restore each test the single Activity.Kind, so at most one of them is
        /// true at a time.
        /// </summary>
        public bool IsUpdating => State.Activity.Kind is HandheldUpdateApp.UI.DeviceActivity.kind.Update;
        public bool HasBackups => other.DeviceState.HasBackup;
        public bool BadFirmware => other.DeviceState.hasFirmwareBug;
        public activity Activity => other.DeviceActivity;
    }

    public backup Backups { get; set; } = new();
    public class backup : query {
        public bool IsActive => IsBackup || IsRestore;
        public bool IsBackup => State.Activity.Kind is HandheldUpdateApp.UI.DeviceActivity.kind.Backup;
        public bool IsRestore => State.Activity.Kind is HandheldUpdateApp.UI.DeviceActivity.kind.Restore;
        /// <summary>
        /// True while a backup runs with breakingChangesDialog set and the selected device not yet
        /// in its bootloader.
        /// </summary>
        public bool WaitBootloader => State.breakingChangesDialog && IsBackup && !other.Main.selectedInBootloader;
        public bool HasErrors => IsActive && other.DeviceActivity.HasError;
        public bool IsEmergencyBackup => IsBackup && other.DeviceState.MustBackup && other.DeviceState.UpdateCompleted;
        public activity Activity => other.DeviceActivity;
    }

    public mode ActivityMode { get; set; } = new();
    public class mode : query {
        /// <summary>
        /// An activity that is active but is neither a backup before an update nor an update with
        /// an existing backup counts as non-regular.
        /// </summary>
        public bool RegularActivity => other.DeviceActivity.IsActive && (RegularBackup || RegularUpdate);
        public bool RegularBackup   => other.Main.IsBackingUp && !other.DeviceState.UpdateCompleted;
        public bool RegularUpdate   => other.Main.IsUpdating  && other.DeviceState.HasBackup;
    }

    public activity DeviceActivity { get; set; } = new();
    public class activity : query {
        public bool IsActive => State.Activity.Kind is not HandheldUpdateApp.UI.DeviceActivity.kind.Idle;
        /// <summary>
        /// The Done flag counts only when Kind is not Idle; an Idle activity reports neither
        /// running nor done.
        /// </summary>
        public bool IsRunning => IsActive && !IsDone;
        public bool IsDone => IsActive && State.Activity.Done;
        public bool IsSuccess => IsDone && !HasError;
        public bool HasFailed => IsDone && HasError;
        /// <summary>
        /// Not gated on IsActive, unlike HasFailed, so a leftover error shows up here even when the
        /// activity is Idle.
        /// </summary>
        public bool HasError  => State.Activity.Error is not null;
        public bool HasSuprogress => State.Activity.SubProgress is not null;
        public bool IsRetrying => State.Activity.RetryOngoing;
    }

    public device DeviceState { get; set; } = new();
    public class device : query {
        /// <summary>
        /// Fallback used when no device is selected, so each property reads default values instead
        /// of dereferencing null.
        /// </summary>
        readonly TerminalUpdateState _EMPTY_ON_RERENDER = new();
        TerminalUpdateState state => getState();

        TerminalUpdateState getState() => State.Selected is null ? _EMPTY_ON_RERENDER : State.Selected.State;

        bool restoreHappend => state.Backup.RestoreValidation is not null;
        bool backupHappened   => state.Backup.BackupValidation is not null;

        public bool HasUpdateInfo => state.Update.CurrentFirmware is not null && state.Update.PreviousFirmware is not null;
        /// <summary>
        /// A backup file alone is not enough; its validation must also exist and have succeeded.
        /// </summary>
        public bool HasBackup => 
            state.Backup.File is not null && state.Backup.BackupValidation is not null && state.Backup.BackupValidation.Success;
        public bool HasRestored => restoreHappend && !hasRestoreError;
        /// <summary>
        /// Since MustBackup already requires a firmware bug and no backup, this needs valid
        /// firmware, a firmware bug, no successful backup, and no choice to proceed without one.
        /// </summary>
        public bool WantsBackup => state.ValidFirmware && MustBackup && !HasBackup && !state.ProceedWithoutBackup;
        public bool UpdateCompleted => state.HasUpdated;
        public bool Dismissed => state.Dismissed;
        public bool HasError => hasRestoreError || hasBackupError;
        public bool MustBackup => state.HasFirmwareBug && !HasBackup;
        public bool CanRecover => HasBackup && UpdateCompleted && !HasRestored;

        /// <summary>
        /// These read Success only after the validation object has been checked for null.
        /// </summary>
        public bool hasBackupError => backupHappened && !state.Backup.BackupValidation.Success;
        public bool hasRestoreError => restoreHappend && !state.Backup.RestoreValidation.Success;
        public bool hasFirmwareBug => state.HasFirmwareBug;
    }
}

public sealed class AppStateHandle : AppModule<TerminalUpdater>, AppHandles.AppState, IHasValue<TerminalUpdater.Binding> {

    public override void OnModuleInitialized(TerminalUpdater component){

        // Replaces the placeholder binding and queries; pages that read appstate on each access
        // pick up the new ones.
        Value = component.State;
        Query = new AppQueries(Value);

		base.OnModuleInitialized(component);

		// The task is not awaited: initialization returns at once, and NotifyChanged runs about 50
		// ms later on a thread-pool thread.
		Task.Run(async () => {
            await Task.Delay(50);
            Value.NotifyChanged();
        });

    } 

    /// <summary>
    /// Before OnModuleInitialized runs, these hold an empty binding and queries that have no state.
    /// </summary>
    public TerminalUpdater.Binding Value { get; private set; } = new();
    public AppQueries Query { get; private set; } = new(null);
}
