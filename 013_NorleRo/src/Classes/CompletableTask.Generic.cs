/*
 * Runs one asynchronous workload on the thread pool and records its outcome in the inherited
 * Completable state. A successful Failable completes the task with its value, while a failed
 * result or a thrown exception fails it. Cancelation requests go to the injected ICancelation.
 * Registered disposables live in a private Scope that Dispose releases, cancelling first if the
 * workload is still running.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace NorleRo.Classes;
public class CompletableTask<TValue> : Interfaces.Completable<TValue>, ICompletableTask<TValue>
{
    private readonly ICancelation cancelation;

    protected readonly Workload<TValue> workload;
    protected readonly Workload<TValue> retry;
    public bool IsRunning { get; protected set; }

    public bool CancelationRequested {
        get => cancelation.CancelationRequested;
        set { }
    }

    /// <summary>
    /// Once the task has completed, only the canRetry flag decides; before that, a start is allowed
    /// whenever no run is in progress. A task built with canRetry false that has already completed
    /// reports false.
    /// </summary>
    public bool CanStart => HasCompleted ? canRetry : !IsRunning;
    public CompletableTask(ICancelation cancelation, Workload<TValue> workload, Workload<TValue> retry) : this(cancelation, workload)
    {
        this.workload = workload;
        this.retry = retry;
    }

    bool canRetry = true;

    public CompletableTask(ICancelation cancelation, Workload<TValue> workload, bool canRetry = true)
    {
        this.cancelation = cancelation;
        this.workload = workload;
        retry = workload;
        this.canRetry = canRetry;
    }

    /// <summary>
    /// Returns as soon as the work is queued. IsRunning is set and cleared inside the queued
    /// delegate, on both the success path and the exception path.
    /// </summary>
    public virtual void Start() => Task.Run(async () =>
    {
        IsRunning = true;
        Failable<TValue> result;
        try
        {
            result = await workload();
        }
        catch (Exception ex)
        {
            // If the workload throws, the task fails with that exception.
            SetFailed(ex);
            IsRunning = false;
            return;
        }

        if (result.Success)
        {
            SetCompleted(result.Value);
        }
        else SetFailed(result.Exception!);
        IsRunning = false;
    });

    public void AddCancelation(ICanCancel other, out Action disposeCancelation)
    {
        cancelation.AddCancelation(other, out disposeCancelation);
    }

    public void Cancel() => cancelation.Cancel();

    Scope scope = new Scope();
    public ISignal Disposing => scope.Disposing;

    public bool IsDisposed => scope.IsDisposed;

    public void AddDisposable(IDisposable disposable)
    {
        scope.AddDisposable(disposable);
    }

    public void Dispose()
    {
        if (IsRunning)
        {
            cancelation.Cancel();
            cancelation.Cancel();
        }
        scope.Dispose();
    }
}
