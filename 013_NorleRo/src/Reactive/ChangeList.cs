/*
 * Wraps a list and raises the Changed signal after Add, AddRange and Clear, and after a Remove
 * that succeeded. The signal is a ThrottledSignal built with a 5 ms span.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Linq;
using NorleRo.Classes;

namespace NorleRo.Reactive;
using System;

public class ChangeList<TType> : ListDecorator<TType>, ICanChange
{
	protected Signal changed = new ThrottledSignal(TimeSpan.FromMilliseconds(5));
	public virtual ISignal Changed => changed;


	public override void AddRange(IEnumerable<TType> items)
	{
		base.AddRange(items);
		changed.Notify();
	}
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

	public override bool Remove(TType item)
	{
		var result = base.Remove(item);
		// A Remove that found nothing raises no notification.
		if (result) changed.Notify();
		return result;
	}
}
