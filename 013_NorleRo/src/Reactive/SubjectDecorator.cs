/*
 * Subject that forwards all four calls to an inner subject, either created here or supplied. Every
 * member is virtual, so subclasses can change delivery timing, add throttling or replace the inner
 * subject.
 */
using System;
using System.Reactive.Subjects;

namespace NorleRo.Reactive;

public class SubjectDecorator<TType> : ISubject<TType>
{
    public virtual ISubject<TType> subject { get; }

    public SubjectDecorator() { subject = new Subject<TType>(); }

    public SubjectDecorator(Subject<TType> SubjectIn)
    {
        subject    = new Subject<TType>();
        subject    = SubjectIn;
    }

    public virtual void OnCompleted() => subject.OnCompleted();

    public virtual void OnError(Exception error) => subject.OnError(error);

    public virtual void OnNext(TType value) => subject.OnNext(value);

    public virtual IDisposable Subscribe(IObserver<TType> observer) => subject.Subscribe(observer);
}
