/*
 * Builds observables: a subject paired with its OnNext action, and a latest-value pairing of two
 * sources. Each Merge keeps the latest value from each side in locals shared by both source
 * subscriptions. It emits a pair once both checks pass; after that, every new value on either side
 * emits a pair with the other side's latest value. Subscribing to the sources happens inside the
 * delegate passed to TransitiveSubject.
 */
using System;
using System.Reactive.Subjects;

using NorleRo.CleanUp;

namespace NorleRo.Reactive;

public static class Obsersables
{
    /// <summary>
    /// Returns the subject typed as an observable and hands out its OnNext through notify, so
    /// callers can push values without holding the subject.
    /// </summary>
    public static IObservable<TValue> Create<TValue>(out Action<TValue> notify)
    => new Subject<TValue>().GetOnNext(out notify);

    public static IObservable<(TFirst first, TSecond second)> Merge<TFirst, TSecond>(ICanChange<TFirst> first, IObservable<TSecond> second)
    {
        // Both latest values start as default. For reference or nullable types that is null, so
        // nothing is emitted until each side has produced a value. For a non-nullable value type
        // the null check always passes: with int sources, a first value of 5 at once emits (5, 0).
        TFirst? lastFirst = default!;
        TSecond? lastSecond = default!;

        Subscription<(TFirst first, TSecond second)> subscribeFirst = _onNext => first.Subscribe(firstItem =>
                                                                                                 {
                                                                                                     lastFirst = firstItem;

                                                                                                     // Example with reference types: first emits A and
                                                                                                     // nothing is sent; second emits X and (A, X) is
                                                                                                     // sent; first emits B and (B, X) is sent.
                                                                                                     if (lastSecond != null)
                                                                                                         _onNext((lastFirst, lastSecond));
                                                                                                 }, "Merge");

        Subscription<(TFirst first, TSecond second)> subscribeSecond = _onNext => second.Subscribe(secondItem =>
                                                                                                   {
                                                                                                       lastSecond = secondItem;

                                                                                                       if (lastFirst != null)
                                                                                                           _onNext((lastFirst, lastSecond));
                                                                                                   });

        // Both source subscriptions are combined, so disposing what the delegate returns releases
        // both together.
        return new TransitiveSubject<(TFirst first, TSecond second)>(_onNext => Disposables.Collect(subscribeFirst(_onNext), subscribeSecond(_onNext)));
    }

    /// <summary>
    /// Same pairing as the overload above, for a plain IObservable first source, subscribed without
    /// a name.
    /// </summary>
    public static IObservable<(TFirst first, TSecond second)> Merge<TFirst, TSecond>(IObservable<TFirst> first, IObservable<TSecond> second)
    {
        TFirst? lastFirst = default!;
        TSecond? lastSecond = default!;

        Subscription<(TFirst first, TSecond second)> subscribeFirst = _onNext => first.Subscribe(firstItem =>
                                                                                                 {
                                                                                                     lastFirst = firstItem;

                                                                                                     if (lastSecond != null)
                                                                                                         _onNext((lastFirst, lastSecond));
                                                                                                 });

        Subscription<(TFirst first, TSecond second)> subscribeSecond = _onNext => second.Subscribe(secondItem =>
                                                                                                   {
                                                                                                       lastSecond = secondItem;

                                                                                                       if (lastFirst != null)
                                                                                                           _onNext((lastFirst, lastSecond));
                                                                                                   });

        return new TransitiveSubject<(TFirst first, TSecond second)>(_onNext => Disposables.Collect(subscribeFirst(_onNext), subscribeSecond(_onNext)));
    }
}
