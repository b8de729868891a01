using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;
using DallaDex.Processing;

namespace HandheldUpdateApp.Modules {
	/// <summary>
	/// The update run's view of a device stream: progress, error and success callbacks, and the
	/// final result to await.
	/// </summary>
	internal static class DeviceStreamExtensions {
		/// <summary>
		/// Hands every progress report of the running stream to option.
		/// </summary>
		public static Task StartWith( this IDeviceStream self, Action<Progress> option ) {
			self.SubscribeStream( option );
			return Task.CompletedTask;
		}

		/// <summary>
		/// Runs onError when the stream fails, until the returned handle is disposed.
		/// </summary>
		public static IDisposable OnError( this IDeviceStream self, Action<IOptional<Exception>> onError ) {
			var stopped = false;
			self.OnFailure( ( IOptional<Exception> error ) => {
				if( !stopped ) onError( error );
			} );
			return Disposables.Do( () => stopped = true );
		}

		/// <summary>
		/// Runs scope when the stream succeeds.
		/// </summary>
		public static void OnNoError( this IDeviceStream self, Action scope ) {
			self.OnSuccess( scope );
		}

		/// <summary>
		/// Awaiting a stream gives its result: true on success, else the failure it recorded.
		/// </summary>
		public static TaskAwaiter<Failable> GetAwaiter( this IDeviceStream self ) {
			var result = new TaskCompletionSource<Failable>( TaskCreationOptions.RunContinuationsAsynchronously );
			// A stream's handlers added after it completed do not run, so a finished stream answers
			// at once.
			if( self.HasCompleted ) {
				result.TrySetResult( self.Success ? true : failure( self ) );
				return result.Task.GetAwaiter();
			}
			self.OnSuccess( () => result.TrySetResult( true ) );
			self.OnFailure( () => result.TrySetResult( failure( self ) ) );
			return result.Task.GetAwaiter();
		}

		static Exception failure( IDeviceStream self )
			=> self is IMayFail failing && failing.Failure.HasValue
				? failing.Failure.Value
				: new Exception( $"{self.Context} failed" );
	}
}
