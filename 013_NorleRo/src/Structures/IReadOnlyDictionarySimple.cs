namespace NorleRo.Structures;

/// <summary>
/// A read-only key lookup that only lists its keys and entries and reads single values.
/// </summary>
public interface IReadOnlyDictionarySimple<TKey, TValue>
{
    IEnumerable<TKey> Keys { get; }
    IEnumerable<KeyValuePair<TKey, TValue>> Entries { get; }
    bool ContainsKey(TKey key);
    TValue GetValue(TKey key);
}
