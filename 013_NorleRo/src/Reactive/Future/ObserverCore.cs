/*
 * Observer base whose three callbacks are settable delegates, each a no-op by default, so a signal
 * with no handler is ignored; the two subclasses only add marker interfaces, one of them with an
 * optional signal source.
 */
using System;

using NorleRo.CleanUp;
using NorleRo.Interfaces;
namespace NorleRo.Reactive.Future;

public abstract class ObserverCore<TValue> : IObserver<TValue>, IHasName
{
    public string Name { get; set; } = "";

    public Action<TValue> NextHandler { get; set; } = new Action<TValue>(_ => { });

    public Action<Exception> ErrHandler { get; set; } = new Action<Exception>(_ => { });

    public Action CompletedHandler { get; set; } = new Action(() => { });

    public void OnCompleted() => CompletedHandler();

    public void OnError(Exception error) => ErrHandler(error);

    public virtual void OnNext(TValue value) => NextHandler(value);
}

public class ChainObserver<TValue> : ObserverCore<TValue>, IChainObserver
{
    public IEventSignalSource? Source { get; set; }
}

public class ContentObserver<TValue> : ObserverCore<TValue>, IContentObserver
{
}
