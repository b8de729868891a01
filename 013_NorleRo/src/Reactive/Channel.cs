using System.Reactive.Linq;
using NorleRo.Classes;
using NorleRo.Logging;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

/// <summary>
/// Channel over a getter and the signal that announces its changes: each signal pushes the value
/// read at that moment, and each new reader first gets the value read when it subscribes (a null
/// value is skipped). A disposed channel pushes no more values.
/// </summary>
public class Channel<TValue> : IChannel<TValue>, IMayHaveName, IDisposable
{
    private bool disposed;

    private readonly Getter<TValue> getValue;
    private readonly ISignal changed;

    public Channel(ICanChange<TValue> changable) : this(() => changable.Value, changable.Changed)
    {
    }

    public Channel(Getter<TValue> valueGetter, ISignal changed)
    {
        getValue = valueGetter;
        this.changed = changed;
    }

    public string Name { get; set; } = $"{typeof(TValue).Name} Channel";

    public TValue Value => getValue();

    /// <summary>
    /// True for any non-null value, so value types always count as present.
    /// </summary>
    public bool HasValue => Value is not null;

    public IObservable<TValue> Sign(LogSigniature signature)
    {
        var changes = new TransitiveSubject<TValue>(onNext => changed.Subscribe(() => { if (!disposed) onNext(Value); }, signature.Purpose));
        var stream = Observable.Create<TValue>(observer =>
        {
            var subscription = changes.Subscribe(observer);
            if (!disposed && HasValue) observer.OnNext(Value);
            return subscription;
        });
        return new ObservableLogger<TValue>(() => this.LoggingRequested(signature.sender as IOwner ?? IOwner.Empty), stream, signature);
    }

    public void Dispose() => disposed = true;
}
