using NorleRo.Interfaces;

namespace NorleRo.Reactive;

using System;

/// <summary>
/// A basic promise that is deferred until the parallel task of returning a value has been completed.
/// </summary>
/// <typeparam name="TType"></typeparam>
public class Promise<TType>
    : SubjectDecorator<TType>
    , IPromise<TType>
{
    private readonly Signal signal = new Signal();

    public ISignal Completed => this.signal;

    public bool HasCompleted { get; private set; } = false;

    /// <summary>
    /// HasCompleted is set before the signal fires so that handlers of Completed already see it as
    /// true.
    /// </summary>
    public override void OnCompleted()
    {
        base.OnCompleted();
        this.HasCompleted = true;
        this.signal.Notify();
    }
}

/// <summary>
/// A promise that completes as soon as the break condition holds after a value was passed on.
/// </summary>
/// <typeparam name="TType"></typeparam>
public class CompletablePromise<TType> : Promise<TType>, IDisposable
{
    private readonly Func<bool> breakCondition;

    private bool done = false;

    public CompletablePromise(Func<bool> completedCondition)
    {
        breakCondition = completedCondition;
    }

    /// <summary>
    /// Once the break condition has held, later values are ignored.
    /// </summary>
    public override void OnNext(TType value)
    {
        if (this.done)
            return;

        base.OnNext(value);
        if (this.breakCondition())
        {
            this.OnCompleted();
            this.done = true;
        }
    }

    /// <summary>
    /// Disposing completes the promise even if the break condition never held.
    /// </summary>
    public void Dispose()
    {
        if (!this.HasCompleted)
            this.OnCompleted();
    }
}
