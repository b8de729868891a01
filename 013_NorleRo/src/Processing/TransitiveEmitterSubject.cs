/*
 * Turns an observable plus a starting value into an emitter. The handle subscribes to the source
 * and stores each value in LastElement before forwarding it through the transitive subject.
 */
using System;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace NorleRo.Processing;

public class TransitiveEmitterSubject<TType>
    : SubjectDecorator<TType>, IEmitter<TType>
{
    public override System.Reactive.Subjects.ISubject<TType> subject { get; }

    public IObservable<TType> Stream => subject;

    public TType LastElement { get; private set; }

    public TransitiveEmitterSubject(IObservable<TType> stream, TType init)
    {
        var handle = new TransitiveSubscriptionHandle<TType>(onNext =>
        {
            return stream.Subscribe(value =>
            {
                LastElement = value;
                onNext(value);
            });
        });

        subject = new TransitiveSubject<TType>(push => handle(value => push(value)));
        // Pushes init into the subject. LastElement itself is assigned only inside the source
        // callback above.
        subject.OnNext(init);
    }

    public TransitiveEmitterSubject(IEmitter<TType> emitter)
        : this(emitter.Stream, emitter.LastElement)
    {

    }
}
