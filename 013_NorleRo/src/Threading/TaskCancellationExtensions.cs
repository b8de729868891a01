/*
 * WaitOrCancel awaits a task but throws OperationCanceledException once the token is cancelled,
 * whether before or during the wait; the task itself keeps running. WhenCanceled turns a token
 * into a task completed by a registration callback, so it never completes for a token that is
 * never cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NorleRo.Classes;

namespace NorleRo.Threading
{
    //Cancelation
    public static class TaskCancellationExtensions
    {
        public static async Task<T> WaitOrCancel<T>(this Task<T> task, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await Task.WhenAny(task, token.WhenCanceled());
            token.ThrowIfCancellationRequested();
            return await task;
        }

        public static Task WhenCanceled(this CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            cancellationToken.Register(s => ((TaskCompletionSource<bool>)s!).SetResult(true), tcs);
            return tcs.Task;
        }
    }
}
