using NorleRo.Generics;

namespace NorleRo.Interfaces;

/// <summary>
/// An entry whose value may be missing; HasValue tells whether it holds one.
/// </summary>
public interface INullableEntry<TValue> : IEntry<TValue>, IOptional<TValue>
{
}
