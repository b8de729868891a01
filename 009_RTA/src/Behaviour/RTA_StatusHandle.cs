/*
 * Shows in a status bar how many transmitters and drop-off files are detected, and builds the
 * missions that add or remove stored devices on a transmitter. The counts come from combining the
 * app handle's transmitter binding with its key-file collection, and each new pair rewrites the
 * info caption. The add and remove missions turn items carrying device IDs, plus a transmitter,
 * into communication tasks. Those tasks are named, posted to the progress bar collection and
 * followed by a refresh of that transmitter's device list. The constructor hands the finished
 * missions back through its out handle.
 */
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Classes;
using NorleRo.CleanUp;
using DallaDex.KeyFiles;
using DallaDex.Communication;
using System.Reactive.Linq;

using DevUI.Controls;

using RTA.Panels;
using RTA.Handles;

namespace RTA.Behaviour
{
    public record RTA_StatusHandle(TransmitterDeviceMission AddKeyfiles, TransmitterDeviceMission RemoveDropOffs);
    public class StatusBarView : DevUI.UserControls.BaseView
    {
        private readonly ProgressBarCollectionView taskCollector;
        private readonly RunTaskDelegate<LanmeDex.ReleaseTransmitter> updateDevice;
        internal OwnedTaskTracker TaskTracker { get; }
        public StatusBarView(IMainPanel.RTA_StatusBar panel, AppContext context, out RTA_StatusHandle handle)
        {
            taskCollector = new ProgressBarCollectionView(panel.ProgressBar, panel.ProcessInfo);
            TaskTracker = new OwnedTaskTracker((this, "Device Access"));
            TaskTracker.Subscribe((_) => { }, true);
            // Given a transmitter, yields a task that refreshes the app's device list for it;
            // `_run` uses this after the device tasks.
            updateDevice = tm => new RunTaskDelegate(async () => await context.UpdateDeviceList(tm));
            countStatus(context.AppHandle).Subscribe((status) =>
            {
                // For example, a count of 1 gives "[1] Transmitter" and a count of 3 gives "[3]
                // Transmitters".
                string trans = status.Transmitters == 1 ? "[1] Transmitter" : $"[{status.Transmitters}] Transmitters";
                string keys = status.Keyfiles == 1 ? "[1] Drop Off Files" : $"[{status.Keyfiles}] Drop Off Files";
                panel.Info.Caption = $"{trans} and {keys} detected.";
            }).DisposeWith(this);
            
            TransmitterTaskMission add = run("Adding DropOffs to");
            TransmitterTaskMission remove = run("Removing DropOffs from");

            // The handle is built last because it wraps the add and remove task missions created
            // just above.
            handle = createHandle(context, add, remove);
        }

        private TransmitterTaskMission run(string description) => new((tasks, transmitter) => _run(tasks, transmitter, description));
        private NorleRo.Interfaces.ICompletableResult _run(IEnumerable<RunTaskDelegate> tasks, LanmeDex.ReleaseTransmitter transmitter, string name) 
        {
            // Each task is labelled with the action and the transmitter, e.g. "Adding DropOffs to
            // RT7" for DeviceID 7.
            var namedTasks = tasks.Select(task => new NamedTask(task, $"{name} RT{transmitter.DeviceID}")).ToList();
            // No tasks means nothing to do, so the refresh is skipped and a failed result is
            // returned.
            if (namedTasks.Count == 0) return NorleRo.Interfaces.CompletionResult.Failed;
            else if (namedTasks.Count == 1)
            {
                // A single task is posted on its own; once it completes, the refresh delegate is
                // built and run.
                return taskCollector.Post(namedTasks.First()).OnCompleted(() => updateDevice.Invoke(transmitter).Invoke());
            }
            else
            {
                // The refresh task is appended after all device tasks in the same queue.
                namedTasks.Add(new NamedTask(updateDevice.Invoke(transmitter), "Update Drop Off List"));
                return taskCollector.Queue(namedTasks);
            }
        }

        /// <summary>
        /// CombineLatest emits only after both sources have produced a value, then again on every
        /// change of either.
        /// </summary>
        private IObservable<RTA_Status> countStatus(Handles.IAppHandle handle) => handle.TransmitterBus.Binding.Sign((this, "Status"))
                                                                                            .CombineLatest(handle.Keyfiles.Keyfiles.Sign((this, "Status")))
                                                                                            .Select(pair => new RTA_Status(pair.Item1.Count, pair.Item2.Count));

        private RTA_StatusHandle createHandle(AppContext context, TransmitterTaskMission addKeyFiles, TransmitterTaskMission removeDropOffs)
        {
            var comm = context.TerminalComm;

            // Matches an item to a known key file by its DeviceID cast to int; items without a key
            // file are rejected.
            var _IsKeyfile = new PredicateGetter<IHasDeviceID, KeyFile>((id) => context.Keyfiles.Keyfiles.Value.TryGetID((int)id.DeviceID, out var kf) ? (true, kf) : (false, null));
            // Finds the transmitter's stored device with the same DeviceID and returns that stored
            // identifier together with the transmitter.
            var _IsOnTransmitter = new PredicateGetter<(IHasDeviceID, LanmeDex.ReleaseTransmitter), (IDeviceIdentifier, LanmeDex.ReleaseTransmitter)>((pair) => pair.Item2.StoredDevices.TryGet(dev => dev.DeviceID == pair.Item1.DeviceID, out var device) ? (true, (device, pair.Item2)) : (false, default));

            Func<(KeyFile, LanmeDex.ReleaseTransmitter), RunTaskDelegate> _runAdd = (pair) => new RunTaskDelegate(() => comm.AddDevice(pair.Item2, pair.Item2.CreateDevice(pair.Item1.DeviceID)));
            Func<(IDeviceIdentifier, LanmeDex.ReleaseTransmitter), RunTaskDelegate> _runRemove = (pair) => new RunTaskDelegate(() => comm.RemoveDevice(pair.Item2, pair.Item1));

            var add = new TransmitterDeviceMission((keyfiles, transmitter) =>
            {
                // Add keeps only items with a key file that are not yet stored on the transmitter.
                var tasks = keyfiles.SelectWhere(_IsKeyfile).Where(kf => !_IsOnTransmitter.Invoke((kf, transmitter)).Item1).ZipValue(transmitter).Select(_runAdd);
                return addKeyFiles(tasks.Tracked(TaskTracker), transmitter);
            });

            var remove = new TransmitterDeviceMission((keyfiles, transmitter) =>
            {
                // Remove keeps only items found on the transmitter and removes them using the
                // transmitter's own stored identifier.
                var tasks = keyfiles.ZipValue(transmitter).SelectWhere(_IsOnTransmitter).Select(_runRemove);
                return removeDropOffs(tasks.Tracked(TaskTracker), transmitter);
            });

            return new RTA_StatusHandle(add, remove);
        }

    }
}
