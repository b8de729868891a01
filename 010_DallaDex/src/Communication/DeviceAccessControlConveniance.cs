/*
 * Tracks device access tasks across several controls and interprets a task's outcome.
 * DeviceAccessTracker subscribes to the StartedTasks of each added control and stores each task
 * under a generated id until it completes. It republishes each task and can cancel the running
 * ones. DeviceAccessTaskInterpretion turns one task's start, failure or success into a replayed
 * State stream.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Reactive.Linq;

using DallaDex.Processing;
using NorleRo.Classes;
using DallaDex.Exceptions;
using LanmeDex;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;
using System.Collections.Generic;
using IxdaVel.API;



namespace DallaDex.Communication
{
	public sealed class DeviceAccessTracker : CompositeObject<IDeviceAccessControl>, IDeviceAccessControl, IDisposable
	{
		/// <summary>
		/// A plain Subject with no replay, so subscribers only see tasks tracked after they
		/// subscribe.
		/// </summary>
		private Subject<IDeviceAccessTask> startedTasks = new Subject<IDeviceAccessTask>();
		public IObservable<IDeviceAccessTask> StartedTasks => startedTasks;

		/// <summary>
		/// Keyed by an id from taskIds rather than by the task itself, so tracking the same task
		/// twice gives two entries.
		/// </summary>
		private Dictionary<int, IDeviceAccessTask> current = new Dictionary<int, IDeviceAccessTask>();
		private IDGenerator taskIds = new IDGenerator ();
		private DisposableComposite cleanup = new DisposableComposite();
		void onTaskStarted(IDeviceAccessTask task)
		{
			var taskId = taskIds.Next;
			current.Add(taskId, task);
			// Each entry removes itself when its task completes, so current holds only unfinished
			// tasks.
			task.OnCompleted(() => current.Remove(taskId));

			startedTasks.OnNext (task);
		}

		public void KillRunningTasks ()
		{
			// Tasks that are tracked but not yet running are left alone.
			var alive = current.Select(kv=>kv.Value).Where(v=>v.IsRunning);
			foreach (var v in alive)
			{
				v.Cancel();
			}
		}

		public void Track(IDeviceAccessTask task)
		{
			onTaskStarted(task);
		}

		public override void Add(IDeviceAccessControl control)
		{
			base.items.Add(control);

			// Ended by Dispose through cleanup. Because DeviceAccessControl replays its latest
			// unfinished task, adding it here may track that task at once.
			control.StartedTasks.Subscribe(onTaskStarted).DisposeWith(cleanup);
		}

		public void Dispose()
		{
			KillRunningTasks();
			cleanup.Dispose();
		}
	}

	public static class IDeviceAccessTaskExtensions
	{
		/// <summary>
		/// Reads Failure only when the failure fires and passes the exception to handler. It
		/// returns self so calls can chain, as the constructor below does.
		/// </summary>
		public static TTask OnFailure<TTask>(this TTask self, Action<Exception> handler) where TTask:IDeviceAccessTask
		{
			self.OnFailure(() => IOptional.Set(self.Failure.Value!).OnValue(handler));
			return self;
		}

	}

	public  class DeviceAccessTaskInterpretion : DisposableObject
	{

		public IObservable<State> ConnectState { get; }
		public Predicate<HardwareEvent> TrackPredicate { get; init; } = ev => ev.Device.CommType == CommType.USB;



		public enum State
		{
			Connecting,
			Accessing,
			Finished,
			DisconnetedWithErrors,
			DisconnectedNoProxy
		}

		
		public DeviceAccessTaskInterpretion(IDeviceAccessTask task)
		{
			// notify feeds a one-item replay subject, so late subscribers get the current state.
			ConnectState = new ReplaySubject<State>(1).GetOnNext(out var notify);

			// USB tasks begin in Connecting and all others in Accessing. Nothing in this class
			// later moves Connecting on to Accessing.
			var initialState = task.Context.CommType == CommType.USB ? State.Connecting : State.Accessing;
			notify(initialState);


			task.OnFailure(err => {
				// A missing remote stick gets its own state, so it can be told apart from other
				// failures.
				var errState = err is RemoteStickMissingException
					? State.DisconnectedNoProxy
					: State.DisconnetedWithErrors;
				notify(errState);
			}).OnSuccess(() => { 
				notify(State.Finished);
			});
		}
	}
}
