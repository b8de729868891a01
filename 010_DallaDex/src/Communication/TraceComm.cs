/*
 * Tracing helpers: DeviceAccess opens an activity tagged with the launcher's type and the task
 * name, closing it when the task completes; AccessResult records the exception of a failed result.
 */
using NorleRo.Interfaces;
using NorleRo.Tracing;
using NorleRo.Formatters;

using DallaDex.Processing;
using NorleRo.Logging;
using NorleRo.Classes;

namespace DallaDex.Communication;

internal static class TraceComm
{
	const string ACCESS_OPERATION = "Device Access";

	/// <summary>
	/// Tracks the lifecycle of a device access task, ending when the task completes.
	/// </summary>
	public static void DeviceAccess(IDeviceAccessTaskLauncher launcher, IDeviceAccessTask task)
	{

        var tracker = Trace.StartActivity(launcher, ACCESS_OPERATION);

        Trace.Tag("Invoker", launcher.GetType().FriendlyName());
        Trace.Tag("Task", task.Name);


        // Disposing the tracker on completion ends the activity, whether the task succeeded or
        // failed.
        task.OnCompleted(tracker.Dispose);
    }
    public static void AccessResult(Failable result)
    {
        if (result.Failed)
        {
            Trace.Exception(result.Exception!);
        }
    }
}
