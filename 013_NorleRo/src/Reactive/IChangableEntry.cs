using NorleRo.Interfaces;

namespace NorleRo.Reactive;

/// <summary>
/// An entry whose ID, name and value may be replaced; Changed fires after each replacement.
/// </summary>
public interface IChangableEntry<TValue> : IEntry<TValue>, ICanChange<TValue>
{
}
