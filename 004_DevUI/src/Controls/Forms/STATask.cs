/*
 * Runs a delegate on a new thread set to single-threaded apartment and exposes its completion as a
 * Task through a TaskCompletionSource. An exception thrown by the delegate faults the task instead
 * of being lost on the thread.
 */
namespace DevUI.Controls.Forms;

public static class STATask
{
    /// <summary>
    /// The task completes with no meaningful value once invoke returns.
    /// </summary>
    public static Task Run(Action invoke)
    {
        var tcs = new TaskCompletionSource<bool>();

        var thread = new Thread(() =>
        {
            try
            {
                invoke.Invoke();
                tcs.SetResult(true);
            }
            catch (Exception ex)
            {
                tcs.SetException(ex);
            }
        });

        // The apartment state has to be set before Start; setting it later has no effect on the
        // running thread.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();

        return tcs.Task;
    }

    public static Task<TResult> Run<TResult>(Func<TResult> action, Action? onClose = null)
    {
        var tcs = new TaskCompletionSource<TResult>();

        var thread = new Thread(() =>
        {
            try
            {
                tcs.SetResult(action.Invoke());
            }
            catch (Exception ex)
            {
                tcs.SetException(ex);
            }
            finally
            {
                // onClose runs whether action returned or threw, after the task has already been
                // completed or faulted.
                onClose?.Invoke();
            }
        });

        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();

        return tcs.Task;
    }
}
