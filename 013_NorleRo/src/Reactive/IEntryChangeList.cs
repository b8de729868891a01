using NorleRo.Interfaces;

namespace NorleRo.Reactive;

/// <summary>
/// A changing list of entries.
/// </summary>
public interface IEntryChangeList : ICanChange, IHasValue<List<IEntry>>
{
}

/// <summary>
/// A changing list of entries that carry values.
/// </summary>
public interface IEntryChangeList<TType> : ICanChange, IHasValue<List<IEntry<TType>>>
{
}
