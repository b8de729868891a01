/*
 * Wraps task-starting delegates so each run is recorded as a TrackedTask at the front of Tasks,
 * keeping at most BufferSize newest entries, notifying Changed on each start and storing the
 * result on completion.
 */
using NorleRo.Logging;
using NorleRo.Reactive;

namespace NorleRo.Threading;

public class TaskTracker : ILog, ICanChange<TaskTracker>
{
    public bool LoggingEnabled { get; set; } = false;
    public List<TrackedTask> Tasks = new List<TrackedTask>();
    Signal changed { get; } = new Signal();
    public TaskTracker Value => this;
    public ISignal Changed => changed;

    public RunTaskDelegate Track(RunTaskDelegate task, LogSigniature? owner)
    {
        return async () =>
        {
            var started = task();
            var tracked = new TrackedTask(started, owner);
            this.Tasks.Insert(0, tracked);
            // Each insert trims at most one surplus entry; with 15, a 16th insert drops the oldest
            // at index 15.
            if (this.Tasks.Count > this.BufferSize)
                this.Tasks.RemoveAt(this.BufferSize);

            this.changed.Notify();

            var res = await started;
            tracked.SetResult(res);

            return res;
        };
    }

    public int BufferSize { get; init; } = 15;
}
