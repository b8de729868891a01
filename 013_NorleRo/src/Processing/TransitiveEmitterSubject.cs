using System;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace NorleRo.Processing;

public class TransitiveEmitterSubject<TType>
    : SubjectDecorator<TType>, IEmitter<TType>
{
    public override System.Reactive.Subjects.ISubject<TType> Underlying { get; protected set; }

    public IObservable<TType> Stream => Underlying;

    public TType LastElement { get; private set; }

    public TransitiveEmitterSubject(IObservable<TType> stream, TType init)
    {
        // LastElement is updated before forwarding so that subscribers read the current value.
        var handle = new TransitiveSubscriptionHandle<TType>(onNext =>
        {
            return stream.Subscribe(value =>
            {
                LastElement = value;
                onNext(value);
            });
        });

        Underlying = new TransitiveSubject<TType>(handle, init);
        // Pushes init so the subject starts out with it.
        Underlying.OnNext(init);
    }

    public TransitiveEmitterSubject(IEmitter<TType> emitter)
        : this(emitter.Stream, emitter.LastElement)
    {

    }
}
