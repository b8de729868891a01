/*
 * Cancellation and timing contracts: cancel requests with a flag, cancel events that signal
 * change, token sources, linked cancelations, and a timer with start, stop and auto-reset.
 */
using NorleRo.Attributes;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace NorleRo.Threading;

public delegate void Invoker(Action action);

public interface IAbortable
{
    Boolean CancelationRequested { get; }
}

public interface ICanCancel : ICancelRequest
{
    void Cancel();
}

public interface ICancelEvent : ICanCancel, ICanChange
{
    Boolean CanBeCanceled { get; }
}

public interface ICancelSourceEmitter
{
    /// <summary>
    /// The token comes out through the out parameter; the returned IDisposable is a separate object
    /// for the caller to dispose.
    /// </summary>
    IDisposable RequestToken(out CancellationToken token);
}

public interface ICancelation : ICanCancel
{
    void AddCancelation(ICanCancel other, out Action dispose);
}

public interface ICancellationSource
{
    ITaskCancellationToken Subscribe();
    void SetCancelationCallback(Action callback);
}

public interface ITaskCancellationToken
{
    Boolean CanBeCanceled { get; }
    Boolean IsCancellationRequested { get; }
}

public interface ITimer
{
    void Start();
    void Stop();
    Boolean AutoReset { get; set; }
}

public interface ITokenSource
{
    CancellationToken Token { get; }
}
