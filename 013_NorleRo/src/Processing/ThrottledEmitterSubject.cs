using System;
using System.Reactive.Linq;

namespace NorleRo.Processing;

/// <summary>
/// Wraps an emitter and throttles the input by the selected time span.
/// </summary>
/// <typeparam name="TType"></typeparam>
public class ThrottledEmitterSubject<TType> : IEmitter<TType>
{
    /// <summary>
    /// A new throttled observable is built on every access.
    /// </summary>
    public IObservable<TType> Stream => this.subject.Stream.Throttle(this.throttle);

    public TType LastElement => this.subject.LastElement;

    private EmitterSubject<TType> subject;

    private readonly TimeSpan throttle;

    private Action<TType> onNext = new Action<TType>(t => { });

    /// <summary>
    /// This constructor mirrors the given emitter into subject; OnNext pushes into that mirror.
    /// </summary>
    public ThrottledEmitterSubject(IEmitter<TType> emitter, TimeSpan Throttle)
    {
        this.throttle = Throttle;
        this.subject = new EmitterSubject<TType>(emitter.LastElement);
        emitter.Stream.Subscribe(this.subject.OnNext);
        this.onNext = this.subject.OnNext;
    }

    public ThrottledEmitterSubject(TType init, TimeSpan Throttle)
    {
        this.throttle = Throttle;
        this.subject = new EmitterSubject<TType>(init);
        this.onNext = subject.OnNext;
    }

    public void OnNext(TType value) => this.onNext(value);
}
