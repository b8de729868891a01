/*
 * Helper operators over observables: exposing a subject's OnNext, waiting for one value with a
 * timeout, taking one value and then unsubscribing, filtering out nulls or other types, and moving
 * delivery to new threads with tracking by dispatcher.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;

using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Threading;

namespace NorleRo.Reactive;

public static class ObservableExtensions
{
    public static IObservable<TType> GetOnNext<TType>(this ISubject<TType> self, out Action<TType> onNext)
    {
        onNext = self.OnNext;
        return self;
    }

    /// <summary>
    /// Whichever comes first, the timer or the first value, sets the event. The returned task
    /// blocks a thread-pool thread on that event and then returns the Optional, with Value assigned
    /// only if a value arrived first.
    /// </summary>
    public static Task<Optional<TResult>> WaitNext<TResult>(this IObservable<TResult> self, TimeSpan Timeout)
    {
        ManualResetEvent sempahore = new ManualResetEvent(false);
        Timers.Run(Timeout, () => sempahore.Set());

        Optional<TResult> value = new Optional<TResult>();
        self.WaitOne(result => { value.Value = result; sempahore.Set(); });

        return Task.Run(() =>
                        {
                            sempahore.WaitOne();
                            return value;
                        });
    }

    /// <summary>
    /// On the first item, onNext runs and then the unsubscribe delegate supplied by SelfDisposable
    /// is called, so later items are not handled.
    /// </summary>
    public static IDisposable WaitOne<TType>(this IObservable<TType> self, Action<TType> onNext) => new SelfDisposable(unsubscribe => self.Subscribe(item =>
                                                                                                                                                   {
                                                                                                                                                       onNext(item);
                                                                                                                                                       unsubscribe();
                                                                                                                                                   }));

    /// <summary>
    /// Maps every item and drops null results; for a non-nullable value-type result the check never
    /// fails, so nothing is dropped.
    /// </summary>
    public static IObservable<TResult> SelectNotNull<TValue, TResult>(this IObservable<TValue> self, Func<TValue, TResult> cast) 
    => 
        self.Select(cast)
            .Where(i =>
                   {
                       return i != null;
                   });

    /// <summary>
    /// Items of another type are filtered out, while value-type results that equal
    /// default still pass through.
    /// </summary>
    public static IObservable<TResult> SelectWhereType<TResult>(this IObservable<object> self) => self.OfType<TResult>();
    /// <summary>
    /// Wraps the Predicate in a lambda so Rx's Where, which takes a Func, can use it.
    /// </summary>
    public static IObservable<TType> WherePredicate<TType>(this IObservable<TType> self, Predicate<TType> predicate) => self.Where(t => predicate(t));

    /// <summary>
    /// Hands back the underlying stream through GetObservable, which also registers the subscriber
    /// scope.
    /// </summary>
    public static IObservable<TType> AsObservable<TType>(this IThreadedObservable<TType> self, IScope subscriber) => self.GetObservable(subscriber);

    /// <summary>
    /// ObserveOn with NewThreadScheduler moves notifications off the emitting thread; the
    /// dispatcher names the tracker of the wrapper.
    /// </summary>
    public static IThreadedObservable<TResult> DispatchThreaded<TResult>(this IObservable<TResult> self, object dispatcher) 
    => new ThreadedObservable<TResult>(self.ObserveOn(NewThreadScheduler.Default), dispatcher);
}
