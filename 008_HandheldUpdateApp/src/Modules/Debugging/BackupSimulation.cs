/*
 * Simulates terminal backup and restore for the debugger. Each constructor registers a prepare
 * function on DebuggerHandler. When called, that function creates a fresh ProcessControls and
 * publishes it in a static Optional, so debugger controls can set its flags. It returns a task
 * object plus a cancel action that sets Cancel. The task logs a rotating list of messages every
 * 800 ms until Fatal, Done or Cancel is set. It then clears the Optional, notifies the app state,
 * records the result on the device and returns success or an exception.
 */
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using static HandheldUpdateApp.UI.TerminalUpdater;
using DallaDex.DataAccess;
using LanmeDex;
using TerminalDevice = HandheldUpdateApp.Classes.TerminalDevice;
using NorleRo;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace HandheldUpdateApp.Modules.Debugging;

internal class RecoverDebugSimulation : DebugSimulation
{
    /// <summary>
    /// Holds the controls of the restore in progress and is empty when none runs; setting a flag
    /// here ends the loop in RecoverBackup.
    /// </summary>
    public static Optional<ProcessControls> runningRecover = new();

    public RecoverDebugSimulation()
    {
        DebuggerHandler.RecoverSimulation = new DebuggerHandler.RecoverTask(prepareSimulation);
    }

    private (TerminalBackupTask, Action) prepareSimulation(TerminalDevice device, HandheldUpdateApp.Domain.BackupStream stream)
    {
        // A new controls object is made for each run, so flags from an earlier run don't carry
        // over; the notification lets the UI see that a restore is running.
        runningRecover.Value = new ProcessControls();

        state.NotifyChanged();

        var task = new TerminalRecoverSimulation(runningRecover.Value, state);

        // The lambda reads the static field when it is invoked, so it flags whichever run is
        // current at that time.
        Action cancel = () =>
        {
            runningRecover.Value.Cancel = true;
        };

        return (task, cancel);
    }

    private class TerminalRecoverSimulation : TerminalBackupTask
    {
        private readonly ProcessControls control;
        private readonly Binding state;

        public TerminalRecoverSimulation(ProcessControls control, Binding state)
        {
            this.control = control;
            this.state = state;
        }

        public async override Task<Failable> RecoverBackup(DRANOVEXDevice terminal, IBackupProvider storage, IBackupStream? log = null)
        {
            // Falls back to the null stream so the logging calls below need no null checks.
            log ??= IBackupStream.Null;

            log.Notify($"Parsing {terminal} backup file");

            await Task.Delay(100);

            var messages = new List<string>(16)
            {
                "Collar 12345 : ACC",
                "Collar 12345 : GPS",
                "Collar 65665 : Mortality",
                "Collar 65665 : GPS",

                "jump around",
                "Like a boss",
                "Have some ice cream",
                "lalala",

                "any time now",

                "click on done, cancel or error",
                "click on done, cancel or error",

                "or click bootloader",
                "or click bootloader",

                "or disconnect device",
                "or disconnect device",

                "this is an endless loop btw"
            };

            // The total equals the 16 messages, so one pass through the list fills the progress
            // once.
            log.Progress.SetTotal(messages.Count, nameof(RecoverBackup));

            Predicate nobreak = () => !(control.Fatal || control.Done || control.Cancel);

            int index = 0;
            while (nobreak())
            {
                log.Progress.Increment();
                // The modulo wraps the index, so the 17th tick shows the first message again.
                log.Notify(messages[index++ % messages.Count]);

                // After the 16th message the index is 16, so the Resume counter is set back to 0
                // before the next pass.
                if (index % messages.Count == 0)
                    log.Progress.Resume.Current = 0;

                await Task.Delay(800);
            }

            runningRecover.Clear();
            state.NotifyChanged();

            // RestoreValidation is true only when the run ended through Done; Cancel and Fatal
            // leave it false.
            if (terminal is TerminalDevice device)
                device.State.Backup.RestoreValidation = control.Done;

            if (control.Done)
                return true;

            // Cancel is checked before the generic error, so a run with Cancel and Fatal set but
            // not Done reports cancellation.
            if (control.Cancel)
                return new OperationCanceledException("Operation canceled by user");

            return new Exception("Some unexpected error");
        }
    }
}

internal class BackupDebugSimulation : DebugSimulation
{
    /// <summary>
    /// Same role as runningRecover, for the backup run.
    /// </summary>
    public static Optional<ProcessControls> runningBackup = new();

    public BackupDebugSimulation()
    {
        DebuggerHandler.BackupSimulation = new DebuggerHandler.BackupTask(prepareSimulation);
    }

    private (TerminalBackupTask, Action) prepareSimulation(TerminalDevice device)
    {
        runningBackup.Value = new ProcessControls();

        state.NotifyChanged();

        var task = new TerminalBackupSimulation(runningBackup.Value, state);

        Action cancel = () =>
        {
            runningBackup.Value.Cancel = true;
        };

        return (task, cancel);
    }

    private class TerminalBackupSimulation : TerminalBackupTask
    {
        private readonly ProcessControls control;
        private readonly Binding state;

        public TerminalBackupSimulation(ProcessControls control, Binding state)
        {
            this.control = control;
            this.state = state;
        }

        public async override Task<Failable> PerformBackup(DRANOVEXDevice terminal, IBackupStorage storage, IBackupStream? log = null)
        {
            log ??= IBackupStream.Null;

            log.Notify($"Terminal Configuration");

            await Task.Delay(100);

            var messages = new List<string>(16)
            {
                "Collar 12345 : ACC",
                "Collar 12345 : GPS",
                "Collar 65665 : Mortality",
                "Collar 65665 : GPS",

                "jump around",
                "Like a boss",
                "Have some ice cream",
                "lalala",

                "any time now",

                "click on done, cancel or error",
                "click on done, cancel or error",

                "or click bootloader",
                "or click bootloader",

                "or disconnect device",
                "or disconnect device",

                "this is an endless loop btw"
            };

            log.Progress.SetTotal(messages.Count, nameof(PerformBackup));

            Predicate nobreak = () => !(control.Fatal || control.Done || control.Cancel);

            int index = 0;
            while (nobreak())
            {
                log.Progress.Increment();
                log.Notify(messages[index++ % messages.Count]);

                if (index % messages.Count == 0)
                    log.Progress.Resume.Current = 0;

                await Task.Delay(800);
            }

            runningBackup.Clear();
            state.NotifyChanged();

            var device = terminal as TerminalDevice;

            if (control.Done)
            {
                // On success the device gets a new backup record with a fixed file path, replacing
                // any earlier record, and is marked valid.
                device.State.Backup = new TerminalUpdateState.DeviceBackup()
                {
                    File = (FilePath)@"E:\MyAwesomeBackup.TerminalBackup"
                };

                device.State.Backup.BackupValidation = true;

                return true;
            }

            // On any other ending, the device's backup record gets an error text as its validation
            // value.
            device.State.Backup.BackupValidation = "Some bad things happend";

            if (control.Cancel)
                return new OperationCanceledException("Operation canceled by user");

            return new Exception("Some unexpected error");
        }
    }
}
