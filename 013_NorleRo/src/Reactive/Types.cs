/*
 * Holds the basic changeable types. ChangingObject owns the Changed signal and decides whether and
 * where notifications run. Changable and ChangingNullable store one value and notify on every
 * write. ChangeableEntrySource does the same for an entry's ID, name and value. TransitiveChannel
 * forwards its value and subscriptions to delegates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.SystemClasses;

namespace NorleRo.Reactive;

public record TransitiveChannel<TValue>(
	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	Getter<TValue> value, [field: DebuggerBrowsable(DebuggerBrowsableState.Never)] Func<LogSigniature, IObservable<TValue>> signiature) :
	IChannel<TValue>
{
	public TValue Value => value();
	/// <summary>
	/// Reports whether the getter delegate exists, not whether the value it returns is null.
	/// </summary>
	public bool HasValue => value is not null;
	public IObservable<TValue> Sign(LogSigniature signature) => signiature(signature);
}

public interface IChangeList<TType> : IReadOnlyList<TType>, ICanChange, ICanChange<IReadOnlyList<TType>> where TType : IHasID
{
}

public class ChangeableEntrySource<TValue> : Entry<TValue>, IChangableEntry<TValue>
{
	public ISignal Changed => _changed;
	Signal _changed = new Signal();

	/// <summary>
	/// New entries start with ID -1 until a Set call copies in an entry.
	/// </summary>
	public ChangeableEntrySource(string name, TValue value) : base(-1, name, value)
	{
	}

	/// <summary>
	/// Writes all three fields and notifies on every call, even if nothing differs.
	/// </summary>
	void set(int id, string name, TValue value)
	{
		(ID, Name, Value) = (id, name, value);
		_changed.Notify();
	}

	public void Set(TValue value) => set(ID, Name, value);

	public void Set(IEntry<TValue> e) => set(e.ID, e.Name, e.Value);

	public void Set(string name, TValue value) => set(ID, name, value);

}

public class ChangingNullable<TValue> : Changable<TValue>, IChangingNullable<TValue>
{
	public bool HasValue => Value is not null;
	public ChangingNullable(TValue init) : base(init)
	{
	}

	public ChangingNullable() : base(default)
	{
	}
}

public class Changable : ChangingObject
{
	/// <summary>
	/// Makes the protected notify reachable by callers.
	/// </summary>
	public new void NotifyChanged() => base.NotifyChanged();
}

public class Changable<TValue> : ChangingObject, ICanChange<TValue>
{
	private TValue value;

	public Changable(TValue init)
	{
		value = init;
	}

	public TValue Value
	{
		get => value;
		// Every assignment notifies, even one that stores the same value.
		set
		{
			this.value = value;
			NotifyChanged();
		}
	}

	public void Set(TValue value) => Value = value;

	public void Deconstruct(out TValue dvalue)
	{
		dvalue = value;
	}
}

public class ChangingObject : ICanChange
{
	public bool MuteNotifications { get; set; } = false;
	public bool SignalOnNewThread { get; init; } = false;

	protected virtual Signal changed { get; } = new Signal();
	public ISignal Changed => changed;

	/// <summary>
	/// Muting drops notifications; they are not queued. With SignalOnNewThread, subscribers run on
	/// the thread pool and may run after the setter has returned.
	/// </summary>
	protected void NotifyChanged()
	{
		if (MuteNotifications)
			return;
		if (SignalOnNewThread)
			Task.Run(changed.Notify);
		else
			changed.Notify();
	}
}
