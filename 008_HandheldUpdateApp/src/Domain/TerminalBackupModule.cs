/*
 * Runs backup and restore of a terminal's collars through the shared updater state, reporting
 * progress and errors to the UI. Each operation sets a new activity and, if the device is in its
 * bootloader, waits for its firmware. It then runs a TerminalBackupTask, or a simulated one under
 * the debugger, logs the outcome and copies the device's backup state from the state handler. Both
 * an operation error and a failed backup or restore validation end up in the activity's Error.
 */
using FrontEnd.Razor.Base;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Modules;
using HandheldUpdateApp.UI;
using Microsoft.AspNetCore.Components;
using DallaDex.DataAccess;
using LanmeDex;
using TerminalDevice = HandheldUpdateApp.Classes.TerminalDevice;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Reactive;
using static Fronend.Modules.AppModule<HandheldUpdateApp.UI.TerminalUpdater>;
using static HandheldUpdateApp.Classes.TerminalUpdateState;

namespace HandheldUpdateApp.Domain
{
    public class TerminalBackupModule : TerminalUpdaterModule, AppHandles.CollarBackup 
    {
        [Inject] private AppHandles.Devices devices { get; set; }
        [Inject] private AppHandles.BackupLog log { get; set; }
        [Inject] private IBackupStorage storage { get;set; }
        [Inject] private IBackupProvider recovery { get; set; }
        [Inject] private AppHandles.BackupState stateHandler { get; set; }

        public async Task BackupTerminal(TerminalDevice device)
        {
            device.State.Dismissed = false;

            State.Activity = new DeviceActivity()
            {
                Kind = DeviceActivity.kind.Backup,
                CurrentTaskInfo = $"Backup {device}"
            };
            // Notifies once here so the new activity shows while waiting for the firmware. The
            // using block below disposes its handle on every exit, including the early return.
            State.NotifyChanged();

            // The collars are read from the running firmware, as for a restore.
            if (device.IsInBootloader)
                device = await devices.WaitForFirmware(device);

            using (State.NotifyNowAndOnExit())
            {
                var stream = new BackupStream(State);
                var task = new TerminalBackupTask();
                // The real task is replaced only when the debugger is simulated and a backup
                // simulation is set. The second tuple element is discarded.
                if (DebuggerHandler.IsSimulated && DebuggerHandler.BackupSimulation.HasValue)
                {
                    (task, _) = DebuggerHandler.BackupSimulation.Value(device);
                }

                // The collars on the device are noted before the backup, so the backup file can
                // be checked against them afterwards.
                await log.SartedBackup(device);
                var backup = await task.PerformBackup(device, storage, stream);
                // Done is set before logging, even when the backup failed.
                State.Activity.Done = true;

                await log.FinishedBackup(device, backup);
                // Refreshes device.State.Backup from the state handler before the validation check
                // below reads it. If the handler has no state for the device, the previous state
                // stays.
                updateBackupState(ref device);
                if (backup.Failed)
                {
                    State.Activity.Error = backup.Exception.Message;
                    return;
                }

                // Reached only when the backup itself succeeded. A validation failure is reported
                // in the same Error field as an operation error.
                if (device.State.Backup.BackupValidation.Failed(out var error))
                {
                    State.Activity.Error = error;
                }
            }
        }

        private void updateBackupState(ref TerminalDevice device)
        {
            if (stateHandler.HasState(device, out var state))
                device.State.Backup = state;
        }

        private UniqueOptional<Task> retryProcess = new();

        public async Task RestoreTerminal(TerminalDevice device)
        {
            device.State.Dismissed = false;

            State.Activity = new DeviceActivity()
            {
                Kind = DeviceActivity.kind.Restore,
                CurrentTaskInfo = $"Restore {device} backup"
            };
            State.NotifyChanged();

            if (device.IsInBootloader)
                device = await devices.WaitForFirmware(device);

            using (State.NotifyNowAndOnExit())
            {
                var handle = new TerminalRecoverHandle();
                var stream = new BackupStream(State);
                var task = new TerminalBackupTask();
                if(DebuggerHandler.IsSimulated && DebuggerHandler.RecoverSimulation.HasValue)
                {
                    (task, _) = DebuggerHandler.RecoverSimulation.Value(device, stream);
                }

                // Restore reads from the injected backup provider, whereas backup writes to the
                // injected storage.
                var backup = await task.RecoverBackup(device, recovery, stream);
                State.Activity.Done = true;

                await log.FinishedRecover(device, backup);
                updateBackupState(ref device);
                if (backup.Failed)
                {
                    State.Activity.Error = backup.Exception.Message;
                    return;
                }

                // Checks RestoreValidation, not BackupValidation, of the refreshed state.
                if(device.State.Backup.RestoreValidation.Failed(out var error) )
                {
                    State.Activity.Error = error;
                }
            }
        }
    }
}
