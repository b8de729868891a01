/*
 * Narrows and signs channels. SelectType builds a TransitiveChannel that passes on only the values
 * of a given type. The remaining helpers build a LogSigniature from a sender and a purpose and
 * forward it to Sign.
 */
using DynamicData;
using System.Reactive;
using System.Reactive.Linq;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reflexion;


namespace NorleRo.Reactive;

public static class LoggingExtensions
{
	public static IChannel<TOther> SelectType<TValue, TOther>(this IChannel<TValue> self)
	{
		return self.SelectType<TValue, TOther>(out var _);
	}

	public static IChannel<TOther> SelectType<TValue, TOther>(this IChannel<TValue> self, out IOptional<TOther> maybeValue)
	{
		// Accepts a value that is TOther or whose runtime type has TOther as a base type.
		Predicate<TValue> filter = value => value is TOther || value.GetType().HasBaseType<TOther>();
		// The current value is the source value when it is a TOther, and default otherwise. The
		// stream is filtered and then cast through object, so generic types with no shared
		// constraint still convert.
		var channel = new TransitiveChannel<TOther>(() => self.HasValue && self.Value is TOther other ? other : default, owner => self.Sign(owner)
			.Where(f => filter(f))
			.Select(f => (TOther)(object)f));
		// The caller gets the same channel object a second time, seen as an IOptional.
		maybeValue = channel;
		return channel;
	}

	public static IObservable<IReadOnlyList<TValue>> Sign<TValue>(this IListChannel<TValue> self, IOwner sender, string purpose) =>
		self.Sign(new LogSigniature(sender, purpose));

	/// <summary>
	/// Signs only the read side of the bus.
	/// </summary>
	public static IObservable<TValue> SignReadOnly<TValue>(this IBus<TValue> self, LogSigniature owner) => self.Channel.Sign(owner);

	public static IObservable<TValue> SignReadOnly<TValue>(this IBusChannel<TValue> self, LogSigniature owner) =>
		self.Bus.SignReadOnly(owner);

	public static IObservable<TValue> Sign<TValue>(this IChannel<TValue> self, IOwner sender, string purpose) =>
		self.Sign(new LogSigniature(sender, purpose));
}
