/*
 * Runs device access tasks and announces each one to subscribers. Every overload ends in
 * StartTask(IDeviceAccessTask). That method pushes the task into a one-item replay subject on a
 * thread-pool thread, and starts the task at once when AutoStart is true. The convenience
 * overloads first wrap a delegate into a workload and a named DeviceAccessTask. The StartStream
 * overloads also create a DeviceStream, tie the event source to it with DisposeWith, and return
 * the stream started on the task.
 */
using System;
using System.Runtime.CompilerServices;

using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Reactive.Linq;

using DallaDex.Processing;
using DallaDex.Exceptions;
using Serilog;


using LanmeDex;
using NorleRo.CleanUp;
using NorleRo.Threading;
using NorleRo.Tracing;


using NorleRo.Types;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Classes;
using IxdaVel.API;
using System.Text.Json.Nodes;


using Task = System.Threading.Tasks.Task;



namespace DallaDex.Communication
{
	public class DeviceAccessControl : IDeviceAccessControl
	{

		/// <summary>
		/// Replays only the latest task. A subscriber that joins late still gets it, unless the
		/// task has completed by the time the Where filter in StartedTasks checks it.
		/// </summary>
		private ISubject<IDeviceAccessTask> tasks = new ReplaySubject<IDeviceAccessTask> (1);


		/// <summary>
		/// Returns the tasks that have not completed yet, replaying the latest one (see ReplaySubject)
		/// </summary>
		public IObservable<IDeviceAccessTask> StartedTasks => tasks.Where (t => !t.HasCompleted);

		/// <summary>
		/// Subclasses can return false to publish tasks without starting them, which leaves Start
		/// to the caller.
		/// </summary>
		public virtual bool AutoStart => true;




		public void StartTask (IDeviceAccessTask task)
		{			
			// Publication is queued on the thread pool, so subscribers may see the task after
			// Start has run. If it has already completed by then, StartedTasks drops it.
			Task.Run(() => tasks.OnNext (task));
			// actually spin it off at creation
			if (AutoStart && !task.IsRunning && !task.Failure.HasValue)
			{
				// Tasks that are already running or already hold a failure are published but not
				// started a second time.
				task.Start ();
			}

			// Logged on the calling thread, possibly before any subscriber has received the task.
			Log.Information ($"[{task.Context}] started {task.Name}");
		}




		/// <summary>
		/// Convenience method
		/// </summary>
		public IDeviceStream StartStream (
			IEventSource source,
			IDeviceIdentifier identifier,
			Func<ProgressSink, DeviceAccessFunction> streamDelegate,
			string taskName)
		{
			// The delegate below gets this stream as its ProgressSink, so the workload reports
			// into the same stream that is returned.
			var stream = new DeviceStream(source, identifier);
			source.DisposeWith(stream);

			// taskName fills both the task-name and caller arguments, so the trace shows "Execute
			// {taskName}".
			var workload = DeviceAccessCreation.CreateWorkload(
				eventsource: source,
				identifier,
				workload: streamDelegate(stream),
				taskName, taskName
				);
				

			var task = new DeviceAccessTask (source, identifier, workload, workload).Named(taskName);
			StartTask(task);

			return stream.Start (task);
		}

		/// <summary>
		/// Here the stream is not handed to the task's workload; the caller's task is only started
		/// and attached to the stream.
		/// </summary>
		public IDeviceStream StartStream (
			IEventSource source,
			IDeviceIdentifier identifier,
			DeviceAccessTask task)
		{
			var stream = new DeviceStream(source, identifier);
			source.DisposeWith(stream);

			StartTask(task);

			return stream.Start(task);
		}

		public IDeviceStream StartStream (
			IEventSource source,
			IDeviceIdentifier identifier,
			Func<ProgressSink, Workload> streamDelegate,
			string taskName)
		{
			var stream = new DeviceStream(source, identifier);
			source.DisposeWith(stream);

			// The workload comes straight from the delegate, without the connect and trace steps
			// that DeviceAccessCreation adds.
			var task = new DeviceAccessTask(source, identifier, streamDelegate(stream), true).Named(taskName);
			StartTask(task);

			return stream.Start(task);
		}


		/// <summary>
		/// Convenience method
		/// </summary>
		public DeviceAccessTask StartTask (
			IDeviceIdentifier identifier,
			DeviceAccessFunction workload,
			string taskName,
			[CallerMemberName] string caller = ""
			)
		{
			// Each call makes a fresh event source. The CallerMemberName default puts the calling
			// method's name into the "Execute" trace label.
			var source = IEventSource.Create("");
			var wrkLoad = DeviceAccessCreation.CreateWorkload(source, identifier, workload, taskName: taskName, caller);

			var task = new DeviceAccessTask (source, identifier, wrkLoad, true).Named(taskName);
	

			StartTask (task);

			return task;
		}
	
		/// <summary>
		/// Convenience method
		/// </summary>
		public DeviceAccessTask<TResult> StartTask<TResult> (
			IDeviceIdentifier identifier,
			DeviceAccessFunction<TResult> workload,
			string taskName, [CallerMemberName] string caller = ""
			)
		{
			// Same flow as the non-generic overload, but it returns the typed task so the caller
			// can read its result.
			var source = IEventSource.Create("");
			var wrkLoad = DeviceAccessCreation.CreateWorkload<TResult>(source, identifier, workload,taskName,caller);
			var task = new DeviceAccessTask<TResult>(source, identifier, wrkLoad, true).Named(taskName);

			StartTask (task);

			return task;
		}

	}
}
