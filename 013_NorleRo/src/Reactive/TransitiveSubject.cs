/*
 * Subject fed through a source subscription delegate. A participant counter goes up for each
 * subscriber and down when that subscription is disposed. The counter's two callbacks subscribe
 * the source with this subject's OnNext and dispose that source subscription.
 */
using System;
using System.Reactive.Subjects;

using NorleRo.CleanUp;
using NorleRo.Threading;

namespace NorleRo.Reactive;

public class TransitiveSubject<TType> : SubjectDecorator<TType>
{
    private ParticipantCounterSlim counter;
    private Subject<TType> ownSubject = new Subject<TType>();
    /// <summary>
    /// This override makes the inherited OnNext and Subscribe use ownSubject instead of the subject
    /// created by the base constructor.
    /// </summary>
    public override ISubject<TType> subject => ownSubject;

    public TransitiveSubject(Subscription<TType> sourceSubscription)
    {
        IDisposable source = Disposables.DoNothing;

        counter = new ParticipantCounterSlim(() => source = sourceSubscription(OnNext), () => source.Dispose());
    }

    public override IDisposable Subscribe(IObserver<TType> observer)
    {
        counter.Increment();
        return Disposables.Collect(base.Subscribe(observer), counter.DecrementOnDispose());
    }
}
