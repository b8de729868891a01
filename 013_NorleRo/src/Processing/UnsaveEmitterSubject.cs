using System;
using NorleRo.CleanUp;

namespace NorleRo.Processing;

/// <summary>
/// Subscribes to the stream in the constructor and emits init again right after that.
/// </summary>
public class UnsaveEmitterSubject<TType> : EmitterSubject<TType>, IDisposable
{
    protected DisposableComposite _cleanUp = new DisposableComposite();

    public UnsaveEmitterSubject(TType init, IObservable<TType> stream)
        :base(init)
    {
        stream.Subscribe(this.OnNext)
              .DisposeWith(this._cleanUp);
        // init is emitted a second time, since the base constructor already did once.
        this.OnNext(init);
    }

    public void Dispose() => this._cleanUp.Dispose();
}
