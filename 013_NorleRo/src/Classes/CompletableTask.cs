/*
 * Non-generic counterpart of the workload runner: it runs a Workload on the thread pool and, when
 * the result succeeds, completes with the Failable's explicit bool conversion. Otherwise it fails
 * with the reported or thrown exception. Unlike the generic form, Cancel here goes through
 * Dispose, so cancelling also disposes the Scope.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace NorleRo.Classes;

public class CompletableTask : Completable, ICompletableTask
{
    private readonly ICancelation cancelation;

    protected readonly Workload workload;
    protected Workload retry { get; set; }
    public bool IsRunning { get; protected set; }

    public bool CanStart => HasCompleted ? canRetry : !IsRunning;
    /// <summary>
    /// Chains to the two-argument constructor, which sets the cancelation and the default canRetry
    /// of true, then replaces the retry workload set there.
    /// </summary>
    public CompletableTask(ICancelation cancelation, Workload workload, Workload retry) : this(cancelation, workload)
    {
        this.workload = workload;
        this.retry = retry;
    }

    bool canRetry = true;

    public CompletableTask(ICancelation cancelation, Workload workload, bool canRetry = true)
    {
        this.cancelation = cancelation;
        this.workload = workload;
        retry = workload;
        this.canRetry = canRetry;
    }

    public virtual void Start() => Task.Run(async () =>
    {
        IsRunning = true;
        Failable result;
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
            SetCompleted((bool)result);
        }
        else SetFailed(result.Exception!);
        IsRunning = false;
    });

    public void AddCancelation(ICanCancel other, out Action disposeCancelation)
    {
        cancelation.AddCancelation(other, out disposeCancelation);
    }

    /// <summary>
    /// Because this routes through Dispose, the underlying cancelation fires only while a run is in
    /// progress, and the Scope is disposed either way.
    /// </summary>
    public void Cancel() => Dispose();

    Scope scope = new Scope();
    public ISignal Disposing => scope.Disposing;

    public bool IsDisposed => scope.IsDisposed;

    public bool CancelationRequested 
    {
        get => cancelation.CancelationRequested;
        set { }
    }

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
