/*
 * Keeps a current value both as the replayed stream element and as a readable LastElement. OnNext
 * writes the copy before pushing, so observers that read LastElement during a push see the new
 * value.
 */
using System;
using System.Diagnostics;
using System.Reactive.Subjects;

namespace NorleRo.Processing;

[DebuggerStepThrough]
public class EmitterSubject<TType>
    :  IEmitter<TType>
{
    /// <summary>
    /// Buffer size one: a late subscriber receives only the newest element.
    /// </summary>
    protected ISubject<TType> _stream = new ReplaySubject<TType>(1);

    public virtual IObservable<TType> Stream => this._stream;

    public TType LastElement { get; protected set; }

    public EmitterSubject(TType init)
    {
        this.OnNext(init);
    }

    public void OnCompleted() => this._stream.OnCompleted();

    public void OnError(Exception error) => this._stream.OnError(error);

    public IDisposable Subscribe(IObserver<TType> observer) => this._stream.Subscribe(observer);

    public void OnNext(TType value)
    {
        this.LastElement = value;
        this._stream.OnNext(value);
    }
}
