/*
 * Every member forwards to _items. The indexer setter, Add, Clear and Remove by key are virtual,
 * and the KeyValuePair forms of Add and Remove go through them, so an override sees the changes
 * made through any of these members.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace NorleRo.Classes;

/// <summary>
/// Wraps a Dictionary so subclasses can override the members that change it.
/// </summary>
public class DictionaryDecorator<TKey, TValue> : IDictionary<TKey, TValue> where TKey : notnull
{
    /// <summary>
    /// Subclasses may replace the whole store; each member reads this property anew on every call.
    /// </summary>
    protected Dictionary<TKey, TValue> _items { get; set; } = [];

    public virtual TValue this[TKey key] { get => _items[key]; set => _items[key] = value; }

    public ICollection<TKey> Keys => _items.Keys;
    public ICollection<TValue> Values => _items.Values;
    public int Count => _items.Count;
    public bool IsReadOnly => false;

    public virtual void Add(TKey key, TValue value) => _items.Add(key, value);
    public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);
    public virtual void Clear() => _items.Clear();
    public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)_items).Contains(item);
    public bool ContainsKey(TKey key) => _items.ContainsKey(key);
    public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, TValue>>)_items).CopyTo(array, arrayIndex);
    public virtual bool Remove(TKey key) => _items.Remove(key);
    /// <summary>
    /// Removes only when both key and value match, and then through the virtual Remove(key): with
    /// {1: "a"}, removing (1, "b") leaves the entry and returns false.
    /// </summary>
    public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);
    public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value) => _items.TryGetValue(key, out value);
    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _items.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
