/*
 * Base for launchers that wrap asynchronous device workloads in DeviceAccessTask objects.
 * CreateTask builds a task and installs a workload that awaits the delegate. A success completes
 * the task and logs the optional success message. A failure reports the error and disposes the
 * task unless it may restart. NotifyTaskStart publishes each new task on StartedTasks and starts
 * it when AutoStart is set. It forwards the task's info and exceptions to LogEvents until the task
 * completes. LogEvents drops an item equal to the one emitted just before it.
 */
using Serilog;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DallaDex.Processing;
using IxdaVel.Communication;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Tracing;

namespace DallaDex.Communication;

public class DeviceTaskLauncherBase : IDeviceAccessTaskLauncher, IEventLogger
{
    private Action<IDeviceAccessTask> reportTaskStart;
    private Action<LogItem> logEvent;

    public bool AutoStart { get; init; } = true;

    public IObservable<IDeviceAccessTask> StartedTasks { get; }
    public IObservable<LogItem> LogEvents { get; }

    public DeviceTaskLauncherBase()
    {
        var startedTasks = new ReplaySubject<IDeviceAccessTask>(1);
        // The replay buffer of one gives a late subscriber the most recent task, but the filter
        // passes it on only while that task has not completed.
        StartedTasks = startedTasks.Where(t => !t.HasCompleted);
        reportTaskStart = startedTasks.OnNext;

        var logEvents = new Subject<LogItem>().GetOnNext(out var _logEvent);
        LogEvents = logEvents;

        // Equal consecutive items are dropped. Because of this seed, a first item equal to
        // LogItem("Empty") is never emitted.
        LogItem lastItem = new("Empty");
        logEvent = ev =>
        {
            if (!ev.Equals(lastItem))
            {
                lastItem = ev;
                _logEvent(lastItem);
            }
        };
    }

    protected DeviceAccessTask<TResult> CreateTask<TResult>(DeviceAccessDelegate<TResult> workLoad, TaskLauncherOptions? options = null) =>
        CreateTask(workLoad, "Task", options);

    protected DeviceAccessTask<TResult> CreateTask<TResult>(DeviceAccessDelegate<TResult> workLoad, string TaskName, TaskLauncherOptions? options = null)
    {
        // Default options are used when none are given.
        options ??= new(); // if optins null -> create default 
        var task = new DeviceAccessTask<TResult>().Named(TaskName);

        // Only this generic variant records the access and its result through TraceComm.
        TraceComm.DeviceAccess(this, task);

        // async void: exceptions thrown by the workload delegate are caught here and handled like
        // a failed result.
        async void workload()
        {
            task.Cancel();

            Trace.Event("Invocation");

            try
            {
                var result = await workLoad(task);

                TraceComm.AccessResult(result);

                if (result.Success)
                {
                    // An empty SuccessMessage suppresses the success log entry.
                    if (options.SuccessMessage != "") LogEvent(options.SuccessMessage);

                    task.SetCompleted((TResult)result);
                }
                else
                {
                    LogEvent(result.Exception);
                    task.NotifyError(result.Exception);
                    Log.Error(result.Exception, task.Name + " failed");

                    // With CanRestart the failed task stays alive so it can be restarted;
                    // otherwise it is disposed.
                    if (!options.CanRestart)
                    {
                        task.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                LogEvent(ex);
                task.NotifyError(ex);
                Log.Error(ex, task.Name + " failed");

                if (!options.CanRestart)
                {
                    task.Dispose();
                }
            }
        }
        task.SetWorkload(workload, options.CanRestart);
        NotifyTaskStart(task);
        return task;
    }

    protected DeviceAccessTask CreateTask(DeviceAccessDelegate workLoad, TaskLauncherOptions? options = null) => CreateTask(workLoad, "Task", options);

    protected DeviceAccessTask CreateTask(DeviceAccessDelegate workLoad, string TaskName, TaskLauncherOptions? options = null)
    {
        options ??= new(); // if optins null -> create default 
        var task = new DeviceAccessTask().Named(TaskName);

        async void workload()
        {
            task.Cancel();

            Failable result;
            try
            {
                result = await workLoad(task);
            }
            catch (Exception ex)
            {
                // Exceptions become a failed result, so both failure sources share the else branch
                // below. Unlike the generic variant, this path does not write to Log.
                result = ex;
            }

            if (result.Success)
            {
                if (options.SuccessMessage != "") LogEvent(options.SuccessMessage);

                task.SetSuccess();
            }
            else
            {
                LogEvent(result.Exception);
                task.NotifyError(result.Exception);

                if (!options.CanRestart)
                {
                    task.Dispose();
                }
            }
        }
        task.SetWorkload(workload, options.CanRestart);
        NotifyTaskStart(task);
        return task;
    }

    protected void LogEvent(string msg) => logEvent(new LogItem(msg));

    protected void LogEvent(Exception error) => logEvent(new ErrorLogItem(error));

    protected void NotifyTaskStart(IDeviceAccessTask task)
    {
        reportTaskStart(task);

        // AutoStart defaults to true; a task that is already running is not restarted.
        if (AutoStart && !task.IsRunning) task.Restart();

        // Both subscriptions are disposed on completion, so finished tasks stop feeding the event
        // log.
        var n = Disposables.Collect(task.Info.Subscribe(LogEvent), task.Exceptions.Subscribe(LogEvent));

        task.OnCompleted(n.Dispose);
    }
}
