/*
 * Describes sources exposing a stream and latest element; the threaded form also hands a plain
 * emitter to a subscriber scope.
 */
using System;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace NorleRo.Processing;

public interface IEmitter<TType>
{
    public IObservable<TType> Stream { get; }
    TType LastElement { get; }
}

public interface IThreadedEmitter<TType>
{
    IThreadedObservable<TType> Stream { get; }
    public IEmitter<TType> GetEmitter(IScope subscriber);
    public TType LastElement { get; }
}
