using NorleRo.Generics;
using NorleRo.Logging;

namespace NorleRo.Reactive;

/// <summary>
/// Read side of a value: the current value, and a stream of its changes that each reader signs
/// with who reads it and why (the reads are logged under that signature).
/// </summary>
public interface IChannel<TValue> : IOptional<TValue>, ITrack<IObservable<TValue>>
{
}
