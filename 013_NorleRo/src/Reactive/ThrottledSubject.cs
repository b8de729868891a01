/*
 * Each subscriber gets values through its own Rx Throttle, so a value passes only after no newer
 * one arrives within the span.
 */
using System;
using System.Reactive.Linq;

namespace NorleRo.Reactive;

public class ThrottledSubject<TType> : SubjectDecorator<TType>
{
    private readonly TimeSpan throttle;

    public ThrottledSubject(TimeSpan throttle)
    {
        this.throttle = throttle;
    }

    public override IDisposable Subscribe(IObserver<TType> observer) => subject.Throttle(throttle).Subscribe(observer);
}
