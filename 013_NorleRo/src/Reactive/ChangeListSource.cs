/*
 * A list of ID-bearing items that raises Changed after each mutation it overrides. Value exposes
 * the backing list itself, not a copy.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Linq;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;
using System;
using System.Linq;

public class ChangeListSource<TType> : ListDecorator<TType>, IChangeList<TType> where TType : IHasID
{
	protected Signal changed = new ThrottledSignal(TimeSpan.FromMilliseconds(5));
	public virtual ISignal Changed => changed;
	public virtual IReadOnlyList<TType> Value => _items;
	public void NotifyChanged() => changed.Notify();

	public override void Add(TType item)
	{
					base.Add(item);
					changed.Notify();
	}

	public override void Clear()
	{
		base.Clear();
					changed.Notify();
	}

	/// <summary>
	/// Replaces the first item the predicate matches, at the same index. If nothing matches, the
	/// new item is appended. For example, in [A, B, C] a match on B gives [A, X, C]. Either way,
	/// one notification follows.
	/// </summary>
	public void ReplaceValue(Predicate<TType> finder, TType newItem)
	{
		int index = -1;
		bool found = false;

		foreach (TType item in _items)
		{
			index++;
			if (finder(item))
			{
				found = true;
				break;
			}
		}
		if (found)
		{
			RemoveAt(index);
			base.Insert(index, newItem);
		}
		else
			base.Add(newItem);
		changed.Notify();
	}

	public void UpdateSource(IEnumerable<TType> value)
	{
		// Takes a copy before clearing. If value enumerates this list, clearing first would leave
		// it empty.
		var items = value.ToList();
		base.Clear();
		_items = items;
		changed.Notify();
	}

	public override void Insert(int index, TType item)
	{
		base.Insert(index, item);
		changed.Notify();
	}

	public override bool Remove(TType item)
	{
		var result = base.Remove(item);
		// Unlike ChangeList, this notifies even when nothing was removed.
		changed.Notify();
		return result;
	}
}
