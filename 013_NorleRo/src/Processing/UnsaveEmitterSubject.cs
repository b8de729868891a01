using System;
using NorleRo.CleanUp;

namespace NorleRo.Processing;

/// <summary>
/// Emits init again in the constructor and subscribes to the stream right after that, so a value
/// the stream replays on subscribing is not overwritten by init.
/// </summary>
public class UnsaveEmitterSubject<TType> : EmitterSubject<TType>, IDisposable
{
    protected DisposableComposite _cleanUp = new DisposableComposite();

    public UnsaveEmitterSubject(TType init, IObservable<TType> stream)
        :base(init)
    {
        // init is emitted a second time, since the base constructor already did once.
        this.OnNext(init);
        stream.Subscribe(this.OnNext)
              .DisposeWith(this._cleanUp);
    }

    public void Dispose() => this._cleanUp.Dispose();
}
