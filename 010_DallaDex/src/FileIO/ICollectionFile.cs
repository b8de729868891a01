using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DallaDex.FileIO;

/// <summary>
/// A file holding named entries; Value publishes the entries, UnusedID gives an ID not yet taken.
/// </summary>
public interface ICollectionFile<TType>
{
    ICanChange<IReadOnlyList<IEntry<TType>>> Value { get; }
    bool Contains(string name);
    IEntry<TType> Add(string name, TType value);
    bool Remove(IEntry entry);
    int UnusedID { get; }
}
