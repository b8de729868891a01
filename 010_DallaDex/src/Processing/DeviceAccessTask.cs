using System.Reactive.Linq;
using System.Text.Json.Serialization;


using LanmeDex;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;
using NorleRo.Types;

namespace DallaDex.Processing;



/// <summary>
/// A completable task tied to one device; its ID is the device context's ID.
/// </summary>
public class DeviceAccessTask : CompletableTask, IDeviceAccessTask
{
    public int ID => Context.ID;

    public string Name { get; set; } = "";

    /// <summary>
    /// Stays UNDEFINED until a constructor sets it.
    /// </summary>
    public IDeviceIdentifier Context { get; protected set; } = DeviceIdentifier.UNDEFINED;

    /// <summary>
    /// The canRetry flag goes to the base task, which decides whether the workload may run again.
    /// </summary>
    public DeviceAccessTask(ICancelation source, IDeviceIdentifier context, Workload workload, bool canRetry = true)
        : base(source, workload, canRetry)
    {
        Context = context;
    }

    /// <summary>
    /// Uses a separate workload for retries.
    /// </summary>
    public DeviceAccessTask(ICancelation source, IDeviceIdentifier context, Workload workload, Workload retry)
        : base(source, workload, retry)
    {
        Context = context;
    }

}

/// <summary>
/// Same as DeviceAccessTask, but the workload produces a result of type TResult.
/// </summary>
public class DeviceAccessTask<TResult> : CompletableTask<TResult>, IDeviceAccessTask<TResult>
{

    public int ID => Context.ID;

    public string Name { get; set; } = "";

    public IDeviceIdentifier Context { get; protected set; } = DeviceIdentifier.UNDEFINED;

    public DeviceAccessTask(ICancelation source, IDeviceIdentifier context, Workload<TResult> workload, bool canRestart = true) 
        : base(source, workload, canRestart)
    {
        Context = context;
    }

    public DeviceAccessTask(ICancelation source, IDeviceIdentifier context, Workload<TResult> workload, Workload<TResult> retry)
        : base(source, workload, retry)
    {
        Context = context;
    }
}
