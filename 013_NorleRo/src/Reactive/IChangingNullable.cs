using NorleRo.Generics;

namespace NorleRo.Reactive;

/// <summary>
/// A changing value that may hold nothing.
/// </summary>
public interface IChangingNullable<TValue> : ICanChange<TValue>, IOptional<TValue>
{
}
