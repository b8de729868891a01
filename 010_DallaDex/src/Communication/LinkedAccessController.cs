/*
 * Makes concurrent connects to the same linked source share one attempt. Connect registers a
 * completion result under the source's LinkSourceID inside a lock and runs the connect delegate
 * once. Every later caller for that ID waits on that same result instead of connecting again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaDex.Processing;
using LanmeDex;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Communication
{
	class LinkedAccessController
	{
		/// <summary>
		/// Keyed by LinkSourceID. Entries are added but never removed here, so a finished result is
		/// handed to later callers too.
		/// </summary>
		Dictionary<int, ICompletableResult<Failable<DRANOVEXDevice>>> callBacks = new();
		object callBacksLock = new object();
		public Task<Failable<DRANOVEXDevice>> Connect(LinkedDeviceIdentifer linkedSource, Func<Task<Failable<DRANOVEXDevice>>> connectTask)
		{


			CompletionResult<Failable<DRANOVEXDevice>> completableResult;
			lock (callBacksLock)
			{
				// An earlier caller already owns the connect for this ID, so this caller waits for
				// that outcome.
				if (callBacks.TryGetValue(linkedSource.LinkSourceID, out var cachedResult))
					return cachedResult.AwaitResult();
				completableResult = new CompletionResult<Failable<DRANOVEXDevice>>( );
				callBacks.Add(linkedSource.LinkSourceID, completableResult);
			}

			return connectTask().ContinueWith(handler =>
					 {
						 // Completes the shared result before returning it, releasing any waiting
						 // callers; a connect task that throws or is cancelled gives a failed result.
						 var result = handler.IsCompletedSuccessfully ? handler.Result
							 : (Failable<DRANOVEXDevice>)(handler.Exception?.InnerException ?? new TaskCanceledException(handler));
						 completableResult.SetCompleted(result);
						 return result;
					 });



		}
	}
}
