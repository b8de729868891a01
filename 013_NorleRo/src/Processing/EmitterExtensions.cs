using Serilog;
using System;
using System.Reactive.Linq;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Testing;

namespace NorleRo.Processing;

public static class EmitterExtensions
{
    /// <summary>
    /// The initial element is the mapped last element of the source, so cast runs once right away.
    /// </summary>
    public static IEmitter<TResult> Select<TSource, TResult>(this IEmitter<TSource> self, Func<TSource, TResult> cast)
        => new TransitiveEmitterSubject<TResult>(self.Stream.Select(cast), cast(self.LastElement));
    
    /// <summary>
    /// The last element is passed on unfiltered, so it can be a value the predicate would reject.
    /// </summary>
    public static IEmitter<TSource> Where<TSource>(this IEmitter<TSource> self, Func<TSource, bool> predicate)
        => new TransitiveEmitterSubject<TSource>(self.Stream.Where(predicate), self.LastElement);

    public static IEmitter<TType> AsEmitter<TType>(this IThreadedEmitter<TType> self, IScope disposal)
        => self.GetEmitter(disposal);

    public static IThreadedEmitter<TType> DispatchThreaded<TType>(this IEmitter<TType> self, object dispatcher)
        => new ThreadedEmitter<TType>(self, dispatcher);

    /// <summary>
    /// The last element is passed on without delay; only later stream values are throttled.
    /// </summary>
    public static IEmitter<TType> Throttle<TType>(this IEmitter<TType> self, TimeSpan span)
        => new TransitiveEmitterSubject<TType>(self.Stream.Throttle(span), self.LastElement);

    /// <summary>
    /// Attaches an action to a stream, that gets invoked on new updates.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="self"></param>
    /// <param name="onNext"></param>
    /// <returns></returns>
    public static IDisposable Subscribe<T>(this IEmitter<T> self, Action<T> onNext)
        => self.Stream.Subscribe(onNext);

    /// <summary>
    /// Creates an emitter from a static observalbe. NO INIT VALUE IS SET
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    /// <param name="self"></param>
    /// <returns></returns>
    public static IEmitter<TType> AsEmitter<TType>(this IObservable<TType> self)
        => new TypeEmitter<TType>(self, default!);

    /// <summary>
    /// Creates an emitter from a static observalbe.
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    /// <param name="self"></param>
    /// <param name="init"></param>
    /// <returns></returns>
    public static IEmitter<TType> AsEmitter<TType>(this IObservable<TType> self, TType init)
        => new TypeEmitter<TType>(self, init);

    /// <summary>
    /// Merges two emitters. onUpdate is invoked IF both streams have at leat one element.
    /// First execution may hav unexpeted behaviour since last elements of the streams are not garanteed yet.
    /// In such a case onUpdate gets invoked on subscription and force TType to be default.
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <param name="self"></param>
    /// <param name="other"></param>
    /// <param name="onUpdate"></param>
    /// <returns></returns>
    public static IDisposable Merge<T1, T2>(this IEmitter<T1> self, IEmitter<T2> other, Action<T1, T2> onUpdate)
        => new EmitterMerge<T1, T2>(self, other, onUpdate);

    /// <summary>
    /// Merges to emitters. The initial value may vary from forwarding two default streams with TType.
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    /// <param name="self"></param>
    /// <param name="other"></param>
    /// <param name="forward"></param>
    /// <returns></returns>
    public static IEmitter<TResult> Merge<T1, T2, TResult>(
                this IEmitter<T1> self, IEmitter<T2> other, Func<T1, T2, TResult> forward, ref DisposableComposite _cleanUp)
    {
        // forward runs once with both current last elements, which may still be defaults.
        var init = forward(self.LastElement, other.LastElement);
        var result = new EmitterSubject<TResult>(init);

        // The merge subscription is added to the caller's composite; disposing it ends updates to
        // result.
        _cleanUp.Add(self.Merge(other, (T1 one, T2 two) =>
			{
                result.OnNext(forward(one, two));
            })
        );
        return result;
    }

    /// <summary>
    /// Merges two emitters. onUpdate is invoked IF both streams have at leat one element.
    /// First execution may hav unexpeted behaviour since last elements of the streams are not garanteed yet.
    /// In such a case onUpdate gets invoked on subscription and force TType to be default.
    /// The stream gets throttled by the passed timespan.
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <param name="self"></param>
    /// <param name="other"></param>
    /// <param name="onUpdate"></param>
    /// <returns></returns>
    public static IDisposable MergeThrottled<T1, T2>(this IEmitter<T1> self, TimeSpan throttle, IEmitter<T2> other, Action<T1, T2> onUpdate, ref DisposableComposite _cleanUp)
    {
        // Pairs both values into a tuple so that a single throttled stream carries both.
        var mergeResult = self.Merge(other, (one, two) => new Tuple<T1, T2>(one, two), ref _cleanUp);

        return mergeResult.Throttle(throttle).Subscribe(tuple => onUpdate(tuple.Item1, tuple.Item2));
    }

    /// <summary>
    /// Merges to emitters. The initial value may vary from forwarding two default streams with TType.
    /// The stream gets throttled by the passed timespan.
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    /// <param name="self"></param>
    /// <param name="other"></param>
    /// <param name="forward"></param>
    /// <returns></returns>
    public static IEmitter<TResult> MergeThrottled<T1, T2, TResult>(
                this IEmitter<T1> self, TimeSpan throttle, IEmitter<T2> other, Func<T1, T2, TResult> forward, ref DisposableComposite _cleanUp)
    {
        var mergeResult = self.Merge(other, (one, two) => new Tuple<T1, T2>(one, two), ref _cleanUp);

        return mergeResult.Throttle(throttle).Select(tuple => forward(tuple.Item1, tuple.Item2));
    }

    /// <summary>
    /// Merges to emitters. The initial value may vary from forwarding two default streams with TType.
    /// This method requirest the]resource of the disposable function object.
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    /// <param name="self"></param>
    /// <param name="other"></param>
    /// <param name="forward"></param>
    /// <returns></returns>
    public static IEmitter<TResult> Merge<T1, T2, TResult>(
                this IEmitter<T1> self, IEmitter<T2> other, Func<T1, T2, TResult> forward, out IDisposable _cleanUp)
    {
        // Builds a new composite for the caller, who must dispose the returned handle to end the
        // merge.
        DisposableComposite clean = new DisposableComposite();
        _cleanUp = clean;
        return self.Merge(other, forward, ref clean);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [Testing.TestNote.UntestedDebuggerSkip]
    internal class EmitterMerge<T1, T2> : IDisposable
    {
        protected DisposableComposite _cleanUp = new DisposableComposite();

        public EmitterMerge(IEmitter<T1> one, IEmitter<T2> two, Action<T1, T2> onUpdate)
        {
            // skip the replayed initial element of each stream
            bool initOne = true;
            bool initTwo = true;

            // The first element each stream replays on subscription is skipped, since the call
            // below already covers the initial state.
            one.Subscribe(e => { if (initOne) initOne = false; else onUpdate(e, two.LastElement); })
                .DisposeWith(this._cleanUp);
            initOne = false;
            two.Subscribe(e => { if (initTwo) initTwo = false; else onUpdate(one.LastElement, e); })
                .DisposeWith(this._cleanUp);
            initTwo = false;

            // make initial call
            onUpdate(one.LastElement, two.LastElement);
        }

        public void Dispose() => this._cleanUp.Dispose();
    }
}
