/*
 * Passes subscriptions straight to a wrapped observable; the protected constructor leaves it unset
 * for a subclass to assign.
 */
using System;

namespace NorleRo.Reactive;

public class ObservableDecorator<TType> : IObservable<TType>
{
    protected IObservable<TType> observable;

    public IDisposable Subscribe(IObserver<TType> observer) => observable.Subscribe(observer);

    public ObservableDecorator(IObservable<TType> Observable)
    {
        observable = Observable;
    }

    protected ObservableDecorator()
    {
    }
}
