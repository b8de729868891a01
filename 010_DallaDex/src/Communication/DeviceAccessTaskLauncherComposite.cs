using System;
using System.Reactive.Subjects;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Helpers;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DallaDex.Communication;

/// <summary>
/// Merges several task launchers into one. Every task they start is forwarded through a single
/// StartedTasks stream and kept in a running list. KillRunningTasks can then reach each task that
/// has not completed. The per-launcher subscriptions made in Add are tied to the cleanup composite,
/// so Dispose stops the forwarding.
/// </summary>
public class DeviceAccessTaskLauncherComposite : CompositeObject<IDeviceAccessTaskLauncher>, IDeviceAccessTaskLauncher, IScope, IDeviceAccessTracker
{
    private DisposableComposite cleanup = new();
    private Action<IDeviceAccessTask> started;
    private Action killRunning;

    public IObservable<IDeviceAccessTask> StartedTasks { get; }

    public ISignal Disposing => cleanup.Disposing;

    public bool IsDisposed => cleanup.IsDisposed;

    /// <summary>
    /// Forwards each started task and keeps it until it completes, so KillRunningTasks reaches
    /// every task still running.
    /// </summary>
    public DeviceAccessTaskLauncherComposite()
    {
        var tasks = new Subject<IDeviceAccessTask>();
        StartedTasks = tasks;
        var running = new List<IDeviceAccessTask>();
        started = task =>
        {
            lock (running) running.Add(task);
            // Completion removes the task again, so the list holds only tasks that have not
            // completed.
            task.OnCompleted(() => { lock (running) running.Remove(task); });
            tasks.OnNext(task);
        };
        killRunning = () =>
        {
            IDeviceAccessTask[] alive;
            // Taking a snapshot under the lock keeps completion callbacks, which remove tasks from
            // the list, from changing it while the loop kills tasks.
            lock (running) alive = running.ToArray();
            foreach (var task in alive) task.Kill();
        };
    }

    public void Dispose() => cleanup.Dispose();

    public override void Add(IDeviceAccessTaskLauncher item)
    {
        items.Add(item);
        // Only tasks started after Add are forwarded; the subscription ends when this composite is
        // disposed.
        item.StartedTasks.Subscribe(task => started(task)).DisposeWith(cleanup);
    }

    public void KillRunningTasks() => killRunning();

    public void AddDisposable(IDisposable disposable) => cleanup.AddDisposable(disposable);
}
