/*
 * Wraps a device access function into a Workload that connects to the device and then runs the
 * function. Failures come back as returned exceptions instead of thrown ones. Both overloads nest
 * a "Connect" and then an "Execute" trace activity inside a "Run" activity. A failed connect
 * returns early, and a DeviceAccessException is unwrapped to its inner exception.
 */
using System;

using NorleRo.Classes;
using NorleRo.Tracing;

using DallaDex.Processing;
using DallaDex.Exceptions;

using LanmeDex;

using NorleRo.Types;
using System.Runtime.CompilerServices;
using IxdaVel.API;


namespace DallaDex.Communication
{
	internal class DeviceAccessCreation : ContentLibraryRuntime
	{
		public static Workload CreateWorkload (
			IEventSource eventsource, IDeviceIdentifier identifier, 
			DeviceAccessFunction workload,
			string taskName, string caller) 
		{			
			return new Workload (async () => {
				using var _ = Trace.StartActivity(eventsource,$"Run {taskName} ({identifier})");

				DRANOVEXDevice device = null;
				using (var conn = Trace.StartActivity(eventsource, $"Connect ({identifier})"))
				{
					// Checked for Failed before any use. On failure the connect exception becomes
					// the workload's result and the function never runs.
					var device_ = await Runtime.Connect(identifier, eventsource);
					if (device_.Failed)
					{
						return device_.Exception;
					}
					device = device_;
				}
				using (var conn = Trace.StartActivity(eventsource, $"Execute {caller} ({device})"))
				{
					try
					{
						// The non-generic path goes through InvokeTraced with a DeviceAccess
						// wrapper. The generic one calls Invoke with the device itself.
						return await HardwareDeviceAccess.InvokeTraced(
							workload,
							access: new Processing.DeviceAccess(device)
							);
					}
					catch (Exception err)
					{
						// For example, a DeviceAccessException wrapping a TimeoutException yields
						// the TimeoutException, so callers see the underlying cause.
						if (err is DeviceAccessException)
						{
							err = err.InnerException!;
						}
						return err!;
					}
				}
			}
			);
		}

		public static Workload<TResult> CreateWorkload<TResult> (
			IEventSource eventsource, IDeviceIdentifier identifier,
			DeviceAccessFunction<TResult> workload,
			string taskName, string caller)
		{
			return new Workload<TResult> (async () =>
			{
				using var _ = Trace.StartActivity(eventsource, $"Run {taskName} ({identifier})");

				DRANOVEXDevice device;
				using (var conn = Trace.StartActivity(eventsource, $"Connect ({identifier})"))
				{
					// Same connect step as the non-generic overload, but the device is taken from
					// the result's Value.
					var device_ = await Runtime.Connect(identifier, eventsource);
					if (device_.Failed)
					{
						return device_.Exception;
					}
					device = device_.Value;
				}
				using (var conn = Trace.StartActivity(eventsource, $"Execute {caller} ({device})"))
				{
					try
					{
						return await HardwareDeviceAccess.Invoke(
							workload,
							device
							);
					}
					catch (Exception err)
					{
						if (err is DeviceAccessException)
						{
							err = err.InnerException!;
						}
						return err;
					}
				}
			}
			);
		}

	}
}
