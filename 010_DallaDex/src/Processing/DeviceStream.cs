/*
 * Wraps a progress stream around one device task. The constructor keeps Value in step with every
 * progress item, and Start ties the task's success or failure to the stream's completion. Start
 * also stores the task, on which Retry and Cancel then act, while cancellation state and
 * registration go to the shared ICancelation passed in.
 */
using System;
using IxdaVel;
using IxdaVel.API;
using LanmeDex.Types;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Processing {
	public class DeviceStream : Stream<Progress>, IDeviceStream {

		private readonly ICancelation source;

		/// <summary>
		/// Lets the stream be handed over wherever a ProgressSink is expected, with each reported
		/// progress going to OnNext.
		/// </summary>
		public static implicit operator ProgressSink(DeviceStream stream) {
			return new ProgressSink(stream.OnNext);
		}
		public bool CancelationRequested {
			get => source.CancelationRequested;
			set { }
		}
		public string Name { get; set; } = "";
		public IDeviceIdentifier Context { get; init; } = IDeviceIdentifier.UNDEFINED;

		public Progress Value { get; private set; } = Progress.Empty;


		/// <summary>
		/// Empty until Start stores a task; before that, Retry does nothing and Cancel reaches only
		/// the source.
		/// </summary>
		Optional<ICompletableTask> running = new();

		public DeviceStream(ICancelation source, IDeviceIdentifier context) {
			this.source = source;
			this.Context = context;
			SubscribeStream(current => Value = current);
		}

		public void Retry() {
			if (running.HasValue) {
				var _running = running.Value;
				if (_running.CanStart) {
					_running.Start();
				}
			}
		}
		public override void SetCompleted(bool success = true) {
			base.SetCompleted(success);
		}

		public IDeviceStream Start(ICompletableTask running) {

			AddCancelation(running, out var cancelation);

			running
				.OnSuccess(() => SetCompleted())
				.OnFailure(err => SetFailed(err.Value));
			this.running.Value = running;

			return this;
		}

		public void AddCancelation(ICanCancel other, out Action cancelation) {
			source.AddCancelation(other, out cancelation);
		}

		public void Cancel() {
			source.Cancel();
			this.running.OnValue(t => t.IsRunning, t => t.Cancel());
		}
	}
}
