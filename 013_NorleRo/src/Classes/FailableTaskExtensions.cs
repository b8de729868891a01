/*
 * Adds a continuation that passes a task's Failable result to a callback, as an empty Optional
 * when the result is null, and returns that same result.
 */
using System;
using System.Threading.Tasks;
using NorleRo.Generics;

namespace NorleRo.Classes
{
    public static class FailableTaskExtensions
    {
        public static Task<TFailable> InspectResult<TFailable>(this Task<TFailable> self, Action<Optional<TFailable>> onResult)
            where TFailable : Failable
        {
            return self.ContinueWith(task =>
            {
                // Reading Result of a faulted task rethrows, so onResult is skipped and the
                // returned task faults.
                if (task == null || task.Result == null)
                    onResult(new Optional<TFailable>());
                else onResult(task.Result);
                return task.Result;
            });
        }
    }
}
