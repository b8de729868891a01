/*
 * Defines the bus contract. Values are written through Set together with a sender, read through
 * Channel, and observed with a Message callback that receives both the sender and the value.
 */
using System.Runtime.CompilerServices;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

/// <summary>
/// Gets the sender that wrote a value along with the value itself.
/// </summary>
public delegate void Message<TValue>(Object? sender, TValue value);

public interface ISelector<TValue>
{
    void Set(Object? sender, TValue value);
}

public interface IBus<TValue> : ICanChange<TValue>, ISelector<TValue>, IOptional, NorleRo.Logging.ITrack<Invoker<TValue>>
{
    /// <summary>
    /// Read side of the bus.
    /// </summary>
    IChannel<TValue> Channel { get; }
    void Reset(Object? sender);
    public IDisposable Subscribe(Message<TValue> action);
}
