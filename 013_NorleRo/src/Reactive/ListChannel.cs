/*
 * Ties channels of read-only lists to buses. BusChannel keeps a bus selection valid against a
 * list. When the list changes and no longer holds the current bus value, the value is reset to
 * default. ListChannel and ListChannelSource provide the list side.
 */
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Logging;

namespace NorleRo.Reactive;

using System;
using System.Collections.Generic;
using System.Linq;

public static class IChannelExtensions
{
	/// <summary>
	/// A channel without a value gives an empty list instead of failing.
	/// </summary>
	public static IReadOnlyList<TValue> GetValue<TValue>(this IListChannel<TValue> self) => self.HasValue ? self.Value : new List<TValue>();

	public static IReadOnlyList<TValue> GetValue<TValue>(this IBusChannel<TValue> self) => self.Binding.GetValue();
}

public class BusChannel<TValue> : IBusChannel<TValue>, IOwner
{
	Bus<TValue> bus;
	public IListChannel<TValue> Binding { get; }
	public IBus<TValue> Bus { get => bus; }

	/// <summary>
	/// Sets Binding before either public constructor calls emptyFix, which signs on Binding.
	/// </summary>
	private BusChannel(IListChannel<TValue> Binding)
	{
		this.Binding = Binding;
	}

	public BusChannel(IListChannel<TValue> Binding, string purpose) : this(Binding)
	{
		// The bus must exist before emptyFix, because its callback reads bus.
		bus = new Bus<TValue>().Named(purpose);
		emptyFix();
	}

	public BusChannel(IListChannel<TValue> Binding, LogSigniature owner) : this(Binding)
	{
		bus = new Bus<TValue>().OwnedBy(owner);
		emptyFix();
	}

	/// <summary>
	/// Suppose the list was [A, B] with B selected on the bus. After the list changes to [A], the
	/// bus value is set to default.
	/// </summary>
	void emptyFix()
	{
		Binding.Sign(this, "Remove Unavailable")
			.Subscribe(list =>
		{
			if (bus.Channel.HasValue && !list.Contains(Bus.Channel.Value))
			{
				bus.Value = default;
			}
		});
	}
}

public interface IListChannel<TValue> : IChannel<IReadOnlyList<TValue>>
{
	public static IListChannel<TValue> Empty =>
		new ListChannel<TValue>();
}

public class ListChannelSource<TType> : ChangeListSource<TType>, IListChannel<TType> where TType : IHasID
{
	IListChannel<TType> channel;
	public ListChannelSource()
	{
		channel = new ListChannel<TType>(this);
	}

	public new bool HasValue => channel.HasValue;
	/// <summary>
	/// new hides the base members, so calls through this type go to the wrapping ListChannel.
	/// </summary>
	public new IObservable<IReadOnlyList<TType>> Sign(LogSigniature signature)
	{
		return channel.Sign(signature);
	}
}

public class ListChannel<TValue> : Channel<IReadOnlyList<TValue>>, IListChannel<TValue>
{
	public ListChannel(ICanChange<IReadOnlyList<TValue>> changable) : base(changable)
	{
	}
	public ListChannel(ISignal changed, Getter<IReadOnlyList<TValue>> valueGetter) : base(valueGetter, changed)
	{
	}

	/// <summary>
	/// The getter returns a new empty list on each call.
	/// </summary>
	internal ListChannel() : this(new Signal(), () => new List<TValue>())
	{
	}
}

public static class ListChannelExtensions
{
	/// <summary>
	/// The cast throws InvalidCastException when self does not implement ICanChange of a read-only
	/// list.
	/// </summary>
	public static IListChannel<TValue> AsListChannel<TValue>(this IObservableList<TValue> self) where TValue : IHasID =>
		new ListChannel<TValue>((ICanChange<IReadOnlyList<TValue>>)self);
}
