/*
 * Holds three entry-list types. The first is a generic source that can also expose itself as a
 * changing enumerable. The second is a non-generic source whose Remove works by ID. The third is a
 * read-only adapter over a signal and a getter.
 */
using System.Collections;
using System.Collections.Generic;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.SystemClasses;

namespace NorleRo.Reactive;

using System.Linq;

public class EntryChangeList<TType> : ChangeListSource<IEntry<TType>>, IEntryChangeList<TType>
{
	List<IEntry<TType>> IHasValue<List<IEntry<TType>>>.Value => _items;

	public ICanChange<IEnumerable<IEntry<TType>>> ToEnumerable() => new ReadOnlyChangingObject<IEnumerable<IEntry<TType>>>(Changed, () => Value);
}

public class EntryChangeListSource : ChangeListSource<IEntry>, IEntryChangeList
{
	List<IEntry> IHasValue<List<IEntry>>.Value => _items;

	public override bool Remove(IEntry item)
	{
		// Removes by ID through RemoveID and always reports true, whatever was removed.
		_items.RemoveID(item);
		changed.Notify();
		return true;
	}
}

public class EntryChangeList : IEntryChangeList
{
	private readonly Getter<IEnumerable<IEntry>> value;

	public ISignal Changed { get; }
	/// <summary>
	/// Each read runs the getter and builds a new List.
	/// </summary>
	public List<IEntry> Value => value().ToList();

	public EntryChangeList(ISignal changed, Getter<IEnumerable<IEntry>> value)
	{
		Changed = changed;
		this.value = value;
	}

}
