/*
 * Small collection helpers: a per-item counter, a dictionary that clears itself when its owner
 * changes, and a dictionary that keeps a list of values per key. The last two build on
 * DictionaryDecorator and rely on its TryGetValue, Add and Clear.
 */
using System.Collections;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;

using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Types;

namespace NorleRo.Classes;

public class CountTracker<TValue>
{
	IDictionary<TValue,int> items = new Dictionary<TValue, int>();

	
	/// <summary>
	/// Reads the current count, which is zero for an unseen item, then stores and returns that
	/// count plus one, so the first call for an item returns 1.
	/// </summary>
	public int Increment(TValue item)
	{
		var count = CountOf(item);

		items.AddOrUpdate(item, ++count);

		return count;
	}
	public int CountOf(TValue item) => items.TryGetValue(item,out var count) ? count : 0;
}

public class OwnedDictionary<TKey, TValue> : DictionaryDecorator<TKey, TValue>
{
    public object Owner { get; private set; } = new object();
    /// <summary>
    /// Passing the current owner again does nothing. A different owner replaces the old one and
    /// clears all entries unless doClearOnNew is false.
    /// </summary>
    public void SetOwner(object owner, bool doClearOnNew = true)
    {
        if (owner.Equals(Owner))
            return;

        Owner = owner;
        if(doClearOnNew)
            Clear();
    }
}
public class ListDictionary<TKey, TValue> : DictionaryDecorator<TKey, List<TValue>>
{
    public IEnumerable<TValue> Iterate(TKey key)
    {
        if(TryGetValue(key,out var values))
            return values;
        return Enumerable.Empty<TValue>();
    }
    /// <summary>
    /// Appends to the key's existing list, or stores a new one-element list through the list-valued
    /// Add overload.
    /// </summary>
    public void Add(TKey key, TValue value)
    {
        if(TryGetValue(key,out var list))
        {
            list.Add(value);
        }
        else
        {
            Add(key,[value]);
        }
    }
    public override void Add(TKey key, List<TValue> value)
    {
        base.Add(key, value);
    }
}
