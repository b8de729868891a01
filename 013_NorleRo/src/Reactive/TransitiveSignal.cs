/*
 * Signals that forward a source and hold their own cleanup. The public form attaches to a parent
 * right away. The subscription-based form gives a participant counter one action that subscribes
 * Notify to the source and one that disposes that subscription. Each observer increments the
 * counter and decrements it when its handle is disposed. Merge and AsSignal build on the
 * subscription-based form, and WaitOne runs a handler for a single signal.
 */
using System;
using NorleRo.CleanUp;
using NorleRo.Threading;

namespace NorleRo.Reactive;

public class TransitiveSignal : Signal, ITransitiveSignal
{
    private readonly ParticipantCounterSlim counter;

    private readonly DisposableObject cleanUp = new();

    public TransitiveSignal(IDisposable onDisposal, ISignal? parent = null)
    {
        onDisposal.DisposeWith(cleanUp);
        if (parent != null)
            parent.Subscribe(Notify).DisposeWith(cleanUp);

        // Both counter actions are empty here, so counting does nothing. The parent subscription
        // and onDisposal live in cleanUp.
        counter = new ParticipantCounterSlim(() => { }, () => { });
    }

    internal TransitiveSignal(Subscription subscription)
    {
        // _sub starts as a do-nothing disposable, so the dispose action has something to call even
        // if the subscribe action has not run.
        IDisposable? _sub = Disposables.DoNothing;

        counter = new ParticipantCounterSlim(() => { _sub = subscription(Notify); }, () => _sub.Dispose());
    }

    public override void Dispose()
    {
        cleanUp.Dispose();
        base.Dispose();
    }

    public override IDisposable SubscribeObserver(ISignalObserver onSignal)
    {
        counter.Increment();
        return Disposables.Collect(base.SubscribeObserver(onSignal), counter.DecrementOnDispose());
    }
}

public static class SignalExtensions
{
    public static IDisposable WaitOne(this ISignal self, Action onSignal)
    {
        var disp = new DisposableObject();
        disp.AddDisposable(self.Subscribe(() =>
        {
            onSignal();
            // After the handler runs, the holder is disposed, which removes the subscription, so
            // later signals no longer reach onSignal.
            disp.Dispose();
        }));

        return disp;
    }

    public static ISignal AsSignal<TType>(this IObservable<TType> self)
    {
        // Element values are dropped; each element only triggers a notify.
        return new TransitiveSignal(action => self.Subscribe(someType => action()));
    }

    public static IDisposable Subscribe(this (ISignal first, ISignal second) both, Action onUpdate)
    {
        return both.Merge().Subscribe(onUpdate);
    }

    public static IDisposable Subscribe(this (ISignal first, ISignal second, ISignal third) three, Action onUpdate)
    {
        // The first two signals are merged, and that result is merged with the third.
        return (three.first.Merge(three.second), three.third).Subscribe(onUpdate);
    }

    public static ISignal Merge(this (ISignal first, ISignal second) both)
    {
        return both.first.Merge(both.second);
    }

    public static ISignal Merge(this ISignal one, ISignal two)
    {
        // The merged signal notifies once for each notify of either source.
        return new TransitiveSignal(notify =>
            Disposables.Collect(one.Subscribe(notify), two.Subscribe(notify))
        );
    }
}
