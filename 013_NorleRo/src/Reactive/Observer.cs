/*
 * Creates a subject typed as an observable and hands out its OnNext as notify.
 */
using System;
using System.Collections.Concurrent;
using System.Reactive.Subjects;

using NorleRo.Linq;

namespace NorleRo.Reactive;

public static class Observer 
{
    public static IObservable<TValue> Create<TValue>( out Action<TValue> notify)
    => new Subject<TValue>().GetOnNext(out notify);
}
