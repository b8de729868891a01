/*
 * Runs one shared polling action on a background loop for any number of participants.
 * AddParticipant hands out a PollingTaskHandle and starts the loop when none is running. Each pass
 * waits on a semaphore, invokes the action, then arms a timer that releases the semaphore after
 * the shortest active interval. Handles can change their interval, pause, or force an immediate
 * poll through Refresh, which also releases the semaphore. A generation counter lets only the
 * newest timer release, and the loop is cancelled once the last participant's scope disposes.
 */
using NorleRo.Threading;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Linq;
using Serilog;
using DallaDex.FileIO;
using DallaDex.Exceptions;

namespace DallaDex.Communication
{
    /// <summary>
    /// Runs one polling action for many participants, polling at the shortest interval among
    /// active handles.
    /// </summary>
    public class PollingSchedule : IDisposable
    {
        /// <summary>
        /// Shared by all schedules and incremented before use, so the first handle gets id 2.
        /// </summary>
        static private int currentUniqueID = 1;

        /// <summary>
        /// Takes the polling action directly instead of relying on a subclass to assign it.
        /// </summary>
        public PollingSchedule(object dispatcher, Action pollingAction) : this(dispatcher) {
            this.pollingAction = pollingAction;
        }

        /// <summary>
        /// The interval each new handle starts with; changing it affects only handles created
        /// afterwards.
        /// </summary>
        public uint DefaultInterval { get; set; } = 1000;

        /// <summary>
        /// Must be set before AddParticipant starts the loop, because the loop captures the
        /// delegate at that moment.
        /// </summary>
        protected Action pollingAction;

        private CancellationTokenSource? cancel;
        private Task? currentPoll;
        private object handleLock = new object();
        private List<PollingTaskHandle> activeHandles = new List<PollingTaskHandle>();
        /// <summary>
        /// Starts with one permit, so a freshly started loop polls immediately.
        /// </summary>
        private SemaphoreSlim sempaphore = new SemaphoreSlim(1);
        /// <summary>
        /// Bumped on every pass; a timer releases the semaphore only if no later pass has started
        /// since it was armed.
        /// </summary>
        private int timerGeneration;

        private ThreadManagedObject tmo;

        /// <summary>
        /// Lets subclasses assign pollingAction after construction, as BLEDeviceListPoll does.
        /// </summary>
        protected PollingSchedule(object dispatcher) {
            tmo = new ThreadManagedObject(dispatcher);
        }

        public PollingTaskHandle AddParticipant(IScope disposer) {
            var handle = CreateNewHandle(disposer);

            tmo.TrackDisposingObject(disposer);

            // When the participant's scope disposes, its handle is removed, and the loop is
            // cancelled once no handles remain.
            disposer.Disposing.Subscribe(() => {
                lock (handleLock) {
                    activeHandles.RemoveAll(h => h.id == handle.id);

                    if (activeHandles.Count() == 0) {
                        //No one is anymore using this schedule so stop it all together.
                        cancel!.Cancel();
                    }
                }
            });

            lock (handleLock) {
                activeHandles.Add(handle);

                // A running loop only needs a release so the new handle's interval is picked up;
                // starting a second loop would poll twice.
                if (currentPoll == null || currentPoll.IsCompleted) {
                    // Each loop gets a fresh token source, because a cancelled source cannot be
                    // reused.
                    cancel = new CancellationTokenSource();

                    currentPoll = pollingTask(pollingAction, sempaphore, cancel.Token);
                } else Refresh();
            }
            return handle;
        }

        /// <summary>
        /// Each pass waits for a permit, polls, then schedules the next permit after the smallest
        /// nonzero interval, e.g. handles at 1000 and 250 poll every 250.
        /// </summary>
        private Task pollingTask(Action action, SemaphoreSlim sempaphore, CancellationToken token) => Task.Run(() => {
            while (!token.IsCancellationRequested) {
                // If the token is cancelled while waiting, Wait throws OperationCanceledException,
                // which ends the task.
                sempaphore.Wait(token);

                // Covers a cancellation that lands right after a permit was granted.
                if (token.IsCancellationRequested) return;

                action.Invoke();

                // A value of 0 means no handle is actively polling; then no timer is armed and the
                // loop sleeps until Refresh or a new participant releases the semaphore.
                uint minInterval = 0;
                lock (handleLock) {
                    // Paused handles are ignored, so handles at 0 and 500 give a 500 interval.
                    var active = activeHandles.Where(h => h.interval != 0);

                    if (active.Count() > 0) minInterval = active.Min(h => h.interval);
                }

                // Incremented after the action runs, so a timer armed by an earlier pass sees a
                // newer generation and does nothing.
                var generation = Interlocked.Increment(ref timerGeneration);
                if (minInterval != 0) Timers.Run(minInterval, () => {
                    if (generation == Volatile.Read(ref timerGeneration)) sempaphore.Release();
                });
            }
        });

        private void SetInterval(int id, uint interval) {
            lock (handleLock) {
                // Unknown ids, such as those of handles already removed, are ignored.
                if (activeHandles.TryGet(h => h.id == id, out var handle))
                    handle.interval = interval;
            }
        }

        private void Refresh() => sempaphore.Release();

        private PollingTaskHandle CreateNewHandle(object participant) {
            var id = ++currentUniqueID;

            // Removing a handle this way does not cancel the loop; only the participant scope's
            // Disposing subscription does that.
            var disposeAction = () => {
                lock (handleLock) {
                    activeHandles.RemoveAll(handle => handle.id == id);
                }
            };

            // Refresh and SetInterval are bound to this schedule and this id, so a handle changes
            // only its own entry.
            var result = new PollingTaskHandle(disposeAction) {
                id = id,
                interval = DefaultInterval,
                Refresh = () => Refresh(),
                SetInterval = (uint interval) => SetInterval(id, interval),
                subscriber = participant
            };

            return result;
        }

        private bool IsNotRunning() => currentPoll == null || currentPoll.IsCompleted;

        private bool IsRunning() => !IsNotRunning();

        public void Dispose() {
            // If handles are still registered, this logs an error that lists their subscriber
            // types, then cancels a running loop.
            if (activeHandles.Count() > 0) Log.Error(new RuntimeException(new InvalidOperationException($"{this} has an active running Task.")),
                "Undisposed Subscribers:" + string.Join(',', activeHandles.Select(h => h.subscriber.GetType().Name)));

            if (IsRunning()) cancel!.Cancel();
        }
    }
}
