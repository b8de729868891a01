/*
 * Runs a cancellable operation against a deadline and reports the outcome as a Failable instead of
 * throwing. Each overload starts three pool tasks. The call records its value or exception. The
 * timer, after the timeout, cancels the token and sets canceled if the call has not returned. The
 * waiter wakes on whichever of the first two finishes and maps the shared flags to a result. The
 * token only requests cancellation, so run keeps going unless it observes it.
 */
using System;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.Generics;

namespace NorleRo.Threading
{
    public static class Timeouts
    {
        /// <summary>
        /// Example: with a 1 s timeout and a call taking 3 s, returned is still false at 1 s, so
        /// the result is a TimeoutException failure; a call that throws after 200 ms yields a
        /// failure carrying that exception.
        /// </summary>
        public static Task<Failable<T>> RunAsyncPattern<T>(TimeSpan timeout, Func<System.Threading.CancellationToken, ValueTask<T>> run)
        {
            var cancelation = new System.Threading.CancellationTokenSource();
            var canceled = false;
            var returned = false;
            Optional<T> value = new Optional<T>();
            Optional<Exception> callError = new Optional<Exception>();
            var _call = Task.Run(async () =>
            {
                try
                {
                    value.Value = await run(cancelation.Token);
                    returned = true;
                }
                catch (Exception e)
                {
                    callError.Value = e;
                }
            });

            Action cancel = new Action(() =>
            {
                canceled = true;
                cancelation.Cancel();
            });

            var _timer = Task.Run(async () =>
            {
                await Task.Delay(timeout);
                if (!returned) cancel();
            });

            return Task.Run(() =>
            {
                Task.WaitAny(_timer, _call);
                // canceled is checked first, so once the deadline has passed the result is a
                // timeout even if an exception was also recorded.
                if (canceled) return (Failable<T>)(Exception)new TimeoutException("Timeout reached");
                else if (callError.HasValue) return (Failable<T>)callError.Value;
                else if (value.HasValue) return (Failable<T>)value.Value;
                else return (Failable<T>)new Exception("Something Broke");
            });
        }

        /// <summary>
        /// A timeout or an error thrown by the call yields a failure.
        /// </summary>
        public static Task<Failable> RunAsyncPattern(TimeSpan timeout, Func<System.Threading.CancellationToken, Task> run)
        {
            var cancelation = new System.Threading.CancellationTokenSource();
            var canceled = false;
            var returned = false;
            Optional<Exception> callError = new Optional<Exception>();
            var _call = Task.Run(async () =>
            {
                try
                {
                    await run(cancelation.Token);
                    returned = true;
                }
                catch (Exception e)
                {
                    callError.Value = e;
                }
            });

            Action cancel = new Action(() =>
            {
                canceled = true;
                cancelation.Cancel();
            });

            var _timer = Task.Run(async () =>
            {
                await Task.Delay(timeout);
                if (!returned) cancel();
            });

            return Task.Run(() =>
            {
                Task.WaitAny(_timer, _call);
                // A timeout takes priority over an error already recorded.
                if (canceled) return new Failable(new TimeoutException("Timeout reached"));
                else if (callError.HasValue) return new Failable(callError.Value);
                else return Failable.Ok();
            });
        }
    }
}
