/*
 * Lets task delegates be routed through an OwnedTaskTracker and defines the record kept for each
 * run. Invoking a tracked delegate starts its task through the tracker, which wraps it in a
 * TrackedTask stamped with start time and owner, then sets its result and finish time when it
 * completes. OwnedTaskTracker supplies its own owner and name as the log signature for every task.
 */
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Logging;

namespace NorleRo.Threading;

public static class TrackedTaskExtensions
{
    public static RunTaskDelegate<TValue> Tracked<TValue>(this RunTaskDelegate<TValue> self, OwnedTaskTracker tracker)
        => value => self(value).Tracked(tracker);

    public static RunTaskDelegate Tracked(this RunTaskDelegate self, OwnedTaskTracker tracker)
    {
        return tracker.Track(self);
    }
    
    public static IEnumerable<RunTaskDelegate> Tracked(this IEnumerable<RunTaskDelegate> self, OwnedTaskTracker tracker)
    {
        // The wrapping is lazy, so each enumeration produces new tracked delegates.
        return self.Select(
            (del) => del.Tracked(tracker));
    }
}

public sealed class TrackedTask : IMayHaveOwner, IMayHaveName, IHasResult
{
    readonly Task task;
    public TaskStatus TaskStatus => this.task.Status;
    public DateTime Started { get; }
    public DateTime? Finished { get; private set; }
    public string Name { get; set; } = "Tracked Task";
    public object? Owner { get; set; }

    /// <summary>
    /// Until SetResult is called, Result is an error and Success is false.
    /// </summary>
    public Failable Result { get; private set; } = Failable.Error("Unstarted");
    public bool Success => this.Result.Success;

    public TrackedTask(Task task, LogSigniature? owner = null)
    {
        this.SetOwner(owner);
        this.task = task;
        this.Started = DateTime.Now;
    }

    public void SetResult(Failable result)
    {
        this.Result = result;
        this.Finished = DateTime.Now;
    }
}


public class OwnedTaskTracker : TaskTracker, IMayHaveOwner
{
    public object? Owner { get; set; }
    public string? Name { get; set; }

    public OwnedTaskTracker(LogSigniature owner)
    {
        this.OwnedBy(owner);
    }

    /// <summary>
    /// Owner and Name are read at each Track call, so changing them affects only later tasks.
    /// </summary>
    public RunTaskDelegate Track(RunTaskDelegate task) => Track(task, new LogSigniature(Owner, Name));
}
