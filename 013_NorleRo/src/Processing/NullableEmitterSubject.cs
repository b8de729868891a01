using System;
using System.Reactive.Linq;
using NorleRo.Generics;
using NorleRo.Reactive;
using NorleRo.SystemClasses;

namespace NorleRo.Processing;

public class NullableEmitterSubject<TType> : EmitterSubject<TType>, IOptional<TType> where TType : class
{ 
    /// <summary>
    /// Subscribers never see null or default values, but LastElement and Value can still be null.
    /// </summary>
    public override System.IObservable<TType> Stream => base.Stream.Where(b => b.NotNullOrDefault());

    public TType Value => LastElement;

    public bool HasValue => Value.NotNullOrDefault();

    public NullableEmitterSubject(TType init) : base(init)
    {
    }

    /// <summary>
    /// Starts with null, which is kept as LastElement but never emitted on Stream.
    /// </summary>
    public NullableEmitterSubject() : this(default(TType)!)
    {

    }
}

public class OptionalEmitterSubject<TType> : EmitterSubject<IOptional<TType>>
{
    /// <summary>
    /// Starts empty, so the stream first replays an empty Optional.
    /// </summary>
    public OptionalEmitterSubject() : this(Optional<TType>.Empty)
    {
    }

    public OptionalEmitterSubject(IOptional<TType> init) : base(init)
    {
    }

    public void OnNext(TType next) => base.OnNext(Optional.Set(next));

    /// <summary>
    /// Emits an empty Optional that subscribers of the valid values never see.
    /// </summary>
    public void SetNull() => base.OnNext(Optional<TType>.Empty);
}

public static class OptionalEmitterExtensions
{
    /// <summary>
    /// Returns false both when the Optional is empty and when it holds a null value.
    /// </summary>
    public static bool TryGetLastElement<TType>(this IEmitter<IOptional<TType>> self, out TType element)
        => (element = self.LastElement.HasValue ? self.LastElement.Value : default!) != null;

    /// <summary>
    /// Subscribes an action that is invoked only for non empty values of the emitter.
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    /// <param name="self"></param>
    /// <param name="subcribeAction"></param>
    /// <returns></returns>
    public static IDisposable SubscribeOnValids<TType>(this IEmitter<IOptional<TType>> self, Action<TType> subcribeAction)
        => self.ToObservable().Subscribe(subcribeAction);

    /// <summary>
    /// Subscribes an action that is invoked only for non empty values of the observable.
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    /// <param name="self"></param>
    /// <param name="subcribeAction"></param>
    /// <returns></returns>
    public static IDisposable SubscribeOnValids<TType>(this IObservable<IOptional<TType>> self, Action<TType> subcribeAction)
        => self.Where(o => o.HasValue).Select(o => o.Value).Subscribe(subcribeAction);

    /// <summary>
    /// Converts an emiter to an observable. Filters the stream to contain non empty values. 
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    /// <param name="self"></param>
    /// <returns></returns>
    public static IObservable<TType> ToObservable<TType>(this IEmitter<IOptional<TType>> self)
        => self.Stream.Where(o => o.HasValue).Select(o => o.Value);
}
