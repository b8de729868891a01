/*
 * Minimal subject that keeps observers in a list and forwards each OnNext to them in subscription
 * order; disposing a subscription removes that observer.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.Interfaces;
namespace NorleRo.Reactive.Future;

public class MySubject<TValue> : ISubject_New<TValue>
{
    private List<IObserver<TValue>> subscriptions = new List<IObserver<TValue>>();

    public virtual void OnNext(TValue value)
    {
        foreach (var observer in Volatile.Read(in subscriptions))
            observer.OnNext(value);
    }

    public virtual IDisposable Subscribe(IObserver<TValue> observer)
    {
        subscriptions.Add(observer);

        return Disposables.Do(() => subscriptions.Remove(observer));
    }
}
