/*
 * Two task forms, one without and one with a result, add to CompletableTask a device context, a
 * name and an AccessTaskRun that carries their message streams, an optional launcher workload and
 * the device accesses of followed comms. Start runs the launcher workload if one was set and
 * otherwise the workload given to the base. IsRunning, set by Start, is cleared by the
 * SetCompleted overrides. Kill cancels the followed accesses before disposing the task.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text.Json.Serialization;


using DallaDex.Communication;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Processing;



public class DeviceAccessTask : CompletableTask, Communication.IDeviceAccessTask, IDeviceAccessControl, IMayHaveName
{
    private readonly AccessTaskRun run = new();
    /// <summary>
    /// Tasks on the same device share an ID, since it comes from Context.
    /// </summary>
    public int ID => Context.ID;

    public string Name { get; set; } = "";

    public IDeviceIdentifier Context { get; protected set; } = DeviceIdentifier.UNDEFINED;

    public DeviceAccessTask(ICancelation source, IDeviceIdentifier context, Workload workload, bool canRetry = true)
        : base(source, workload, canRetry)
    {
        Context = context;
        // canRetry feeds both the base and CanRestart, so Restart follows the same flag.
        CanRestart = canRetry;
    }

    public DeviceAccessTask(ICancelation source, IDeviceIdentifier context, Workload workload, Workload retry)
        : base(source, workload, retry)
    {
        Context = context;
        // A task with a retry workload can always be restarted.
        CanRestart = true;
    }

    /// <summary>
    /// A task that a launcher fills in with SetWorkload; the workload reports its own end through
    /// SetSuccess or NotifyError.
    /// </summary>
    public DeviceAccessTask() : this(IEventSource.Create(""), DeviceIdentifier.UNDEFINED, AccessTaskRun.NoWorkload, true) { }

    public IObservable<string> Info => run.Info;
    public IObservable<Exception> Exceptions => run.Exceptions;
    public bool CanRestart { get; private set; }
    /// <summary>
    /// Emits this task once and then completes.
    /// </summary>
    public IObservable<Communication.IDeviceAccessTask> StartedTasks => Observable.Return<Communication.IDeviceAccessTask>(this);

    /// <summary>
    /// The launcher workload replaces any earlier one and takes precedence over the constructor
    /// workload on the next Start.
    /// </summary>
    public void SetWorkload(Action workload, bool canRestart)
    {
        run.Workload = workload;
        CanRestart = canRestart;
    }

    public override void Start()
    {
        // The launcher workload runs synchronously on the caller's thread, and the task stays
        // marked running after it returns until a SetCompleted call clears it.
        if (run.Workload is null) { base.Start(); return; }
        IsRunning = true;
        run.Workload();
    }

    /// <summary>
    /// Runs the workload again; a completed task only when it may restart.
    /// </summary>
    public void Restart()
    {
        // A task neither running nor completed always starts; a completed one restarts only when
        // CanRestart is true.
        if (IsRunning || (HasCompleted && !CanRestart)) return;
        Start();
    }

    public void Kill()
    {
        // Accesses are cancelled while the task still holds them, before disposal.
        run.CancelAccesses();
        Dispose();
    }

    public void SetSuccess() => SetCompleted(true);

    public void NotifyError(Exception error)
    {
        // Subscribers to Exceptions see the error before the task is marked failed.
        run.Exceptions.OnNext(error);
        SetFailed(error);
    }

    public override void SetCompleted(bool success = true)
    {
        // Clearing IsRunning here lets Restart start the task again after completion when
        // CanRestart allows it.
        IsRunning = false;
        base.SetCompleted(success);
    }

    /// <summary>
    /// Returns the comm itself so it can be used inline while its accesses are tracked for Kill.
    /// </summary>
    public TComm AddComm<TComm>(TComm comm) where TComm : IDeviceAccessor => run.Follow(comm);

    public void Notify(string msg) => run.Info.OnNext(msg);
}

public class DeviceAccessTask<TResult> : CompletableTask<TResult>, IDeviceAccessTask<TResult>, Communication.IDeviceAccessTask, IDeviceAccessControl, IMayHaveName, ICompletableResult<TResult>
{
    private readonly AccessTaskRun run = new();

    public int ID => Context.ID;

    public string Name { get; set; } = "";

    public IDeviceIdentifier Context { get; protected set; } = DeviceIdentifier.UNDEFINED;

    public DeviceAccessTask(ICancelation source, IDeviceIdentifier context, Workload<TResult> workload, bool canRestart = true) 
        : base(source, workload, canRestart)
    {
        Context = context;
        CanRestart = canRestart;
    }

    public DeviceAccessTask(ICancelation source, IDeviceIdentifier context, Workload<TResult> workload, Workload<TResult> retry)
        : base(source, workload, retry)
    {
        Context = context;
        CanRestart = true;
    }

    /// <summary>
    /// A task that a launcher fills in with SetWorkload; the workload reports its own end through
    /// SetCompleted or NotifyError.
    /// </summary>
    public DeviceAccessTask() : this(IEventSource.Create(""), DeviceIdentifier.UNDEFINED, AccessTaskRun.NoWorkload<TResult>, true) { }

    public IObservable<string> Info => run.Info;
    public IObservable<Exception> Exceptions => run.Exceptions;
    public bool CanRestart { get; private set; }
    public IObservable<Communication.IDeviceAccessTask> StartedTasks => Observable.Return<Communication.IDeviceAccessTask>(this);

    public void SetWorkload(Action workload, bool canRestart)
    {
        run.Workload = workload;
        CanRestart = canRestart;
    }

    public override void Start()
    {
        if (run.Workload is null) { base.Start(); return; }
        IsRunning = true;
        run.Workload();
    }

    public void Restart()
    {
        if (IsRunning || (HasCompleted && !CanRestart)) return;
        Start();
    }

    public void Kill()
    {
        run.CancelAccesses();
        Dispose();
    }

    public void NotifyError(Exception error)
    {
        run.Exceptions.OnNext(error);
        SetFailed(error);
    }

    public override void SetCompleted(bool success = true)
    {
        IsRunning = false;
        base.SetCompleted(success);
    }

    /// <summary>
    /// Completing with a value also clears IsRunning, so both completion paths allow a Restart.
    /// </summary>
    public override void SetCompleted(TResult? value = default)
    {
        IsRunning = false;
        base.SetCompleted(value);
    }

    public TComm AddComm<TComm>(TComm comm) where TComm : IDeviceAccessor => run.Follow(comm);

    public void Notify(string msg) => run.Info.OnNext(msg);
}

/// <summary>
/// What both task forms share: their messages, a launcher's workload and the device accesses of
/// the comms handed to them, which Kill cancels.
/// </summary>
internal sealed class AccessTaskRun
{
    /// <summary>
    /// Plain subjects: messages pushed before anyone subscribes are not replayed.
    /// </summary>
    public readonly Subject<string> Info = new();
    public readonly Subject<Exception> Exceptions = new();
    public Action? Workload;
    private readonly List<Communication.DeviceAccess> running = new();

    /// <summary>
    /// Workload for the parameterless constructors; it finishes at once with a Failable built from
    /// an exception.
    /// </summary>
    public static Task<Failable> NoWorkload() => Task.FromResult<Failable>(new Exception("No workload set"));
    public static Task<Failable<TResult>> NoWorkload<TResult>() => Task.FromResult<Failable<TResult>>(new Exception("No workload set"));

    public TComm Follow<TComm>(TComm comm) where TComm : IDeviceAccessor
    {
        // Each access reported by the comm is tracked until it completes, so CancelAccesses
        // reaches only accesses still running.
        comm.Accessed.Subscribe(access =>
        {
            lock (running) running.Add(access);
            access.OnCompleted(() => { lock (running) running.Remove(access); });
        });
        return comm;
    }

    public void CancelAccesses()
    {
        Communication.DeviceAccess[] accesses;
        // Copying under the lock lets completion callbacks remove entries while the cancel loop
        // runs without holding it.
        lock (running) accesses = running.ToArray();
        foreach (var access in accesses) access.Cancel.Cancel();
    }
}
