/*
 * Runs a function on a new thread set to a single-threaded apartment and returns its outcome as a
 * task.
 */
using System;
using System.Threading.Tasks;

namespace DevUI.Controls.Forms
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public static class TaskExtensions
    {
        public static Task<TResult> STATask<TResult>(Func<TResult> action, Action? onClose = null)
        {
            var tcs = new TaskCompletionSource<TResult>();
            var thread = new Thread(() =>
            {
                try
                {
                    // The task completes with the function's return value, or faults with the
                    // exception it threw.
                    tcs.SetResult(action());
                }
                catch (Exception e)
                {
                    tcs.SetException(e);
                }
                finally { if (onClose is not null) onClose(); }
            });
            // The apartment state has to be set before Start, because it cannot be changed once
            // the thread runs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Returned immediately; the task finishes only when the thread does, after onClose has
            // run.
            return tcs.Task;
        }
    }
}
