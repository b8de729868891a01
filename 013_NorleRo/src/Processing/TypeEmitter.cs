/*
 * Wraps an observable as an emitter. The Do tap stores into LastElement only values that some
 * subscriber receives.
 */
using System;
using System.Reactive.Linq;

namespace NorleRo.Processing;

public class TypeEmitter<TType> : IEmitter<TType>
{
    public IObservable<TType> Stream { get; }
    public TType LastElement { get; set; }

    public TypeEmitter(IObservable<TType> obs, TType init)
    {
        this.LastElement = init;
        this.Stream = obs.Do(elem => LastElement = elem);
    }
}
