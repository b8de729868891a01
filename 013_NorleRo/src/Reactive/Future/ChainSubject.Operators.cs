/*
 * Operators in the style of the Rx Select, Where and Do: each subscribes to its source in its
 * constructor and pushes values on through a ChainSubject. Select maps each value with cast and
 * hands the result to its engine, which holds the downstream subscribers. Where forwards only the
 * values its predicate accepts. Do runs its action on each value and then forwards it unchanged.
 */
namespace NorleRo.Reactive.Future;
using System;
using System.Reactive.Subjects;
using NorleRo.Extensions;
using NorleRo.Reactive;

internal static class ChainSubject
{
    /// <summary>
    /// <inheritdoc cref="System.Reactive.Linq.Observable.Select{TSource, TResult}(IObservable{TSource}, Func{TSource, TResult})"/> but an observer cannot Subscribe. Observers linked together
    /// </summary>
    public class Select<TSource, TResult> : ObserverCore<TSource>, IObservable<TResult>
    {
        readonly ChainSubject<TResult> engine;
        readonly Func<TSource, TResult> cast;
        public Select(IObservable<TSource> source, Func<TSource, TResult> cast) : base()
        {
            engine = new(this);
            this.cast = cast;
            // Subscribing last means engine and cast are already set when the first value arrives.
            source.Subscribe(this);
        }
        public override void OnNext(TSource value) => engine.OnNext(cast(value));
        public IDisposable Subscribe(IObserver<TResult> observer) => engine.Subscribe(observer);
    }
    /// <summary>
    /// <inheritdoc cref="System.Reactive.Linq.Observable.Where{TSource}(IObservable{TSource}, Func{TSource, bool})"/> but an observer cannot Subscribe. Observers linked together
    /// </summary>
    public class Where<TValue> : ChainSubject<TValue>
    {
        readonly Predicate<TValue> predicate;
        public Where(IObservable<TValue> source, Predicate<TValue> predicate) : base(source)
        {
            this.predicate = predicate;
            // The predicate is stored before subscribing, so OnNext never runs with it unset.
            source.Subscribe(OnNext);
        }
        public override void OnNext(TValue value)
        {
            if (predicate(value))
                base.OnNext(value);
        }
    }
    /// <summary>
    /// <inheritdoc cref="System.Reactive.Linq.Observable.Do{Tsource}(IObservable{TSource}, Action{TSource})"/>
    /// </summary>
    public class Do<TValue> : ChainSubject<TValue>
    {
        readonly Action<TValue> doWithValue;
        public Do(IObservable<TValue> source, Action<TValue> doWithValue) : base(source)
        {
            this.doWithValue = doWithValue;
            source.Subscribe(OnNext);
        }
        public override void OnNext(TValue value)
        {
            // The action runs before downstream observers see the value, so they see its effects.
            doWithValue(value);
            base.OnNext(value);
        }
    }
}
