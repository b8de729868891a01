/*
 * Options for launched device tasks, and a launcher that makes the base class's task creation
 * public without changing its arguments.
 */
using System.Reactive.Subjects;

using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;


using DallaDex.Processing;

using NorleRo.Generics;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Types;

using IxdaVel;
using IxdaVel.Types;
using NorleRo.Interfaces;

using System.Runtime.CompilerServices;
using NorleRo.Formatters;

namespace DallaDex.Communication;

public record TaskLauncherOptions
{
    /// <summary>
    /// Read when each options instance is built, so changing it affects only instances created
    /// afterwards.
    /// </summary>
    public static bool CAN_RESTART_INIT { get; set; } = false;
    /// <summary>
    /// Returns a fresh instance on each access.
    /// </summary>
    public static TaskLauncherOptions OneShot => new TaskLauncherOptions() { CanRestart = false };
    public bool CanRestart { get; init; } = CAN_RESTART_INIT;

    /// <summary>
    /// Replaces success message. empty by default
    /// </summary>
    public string SuccessMessage { get; init; } = "";
}


public class DeviceTaskLauncher : DeviceTaskLauncherBase
{
    /// <summary>
    /// Hides the base method with new and forwards every argument unchanged, including null
    /// options.
    /// </summary>
    public new DeviceAccessTask<TResult> CreateTask<TResult>(DeviceAccessDelegate<TResult> workLoad, string TaskName, TaskLauncherOptions? options = null)
        => base.CreateTask(workLoad, TaskName,options);

    public new DeviceAccessTask CreateTask(DeviceAccessDelegate workLoad,string TaskName, TaskLauncherOptions? options = null) 
        => base.CreateTask(workLoad, TaskName, options);
}
