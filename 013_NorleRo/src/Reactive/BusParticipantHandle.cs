/*
 * Gives one participant a handle on a bus. Reads come from the bus channel and Pull, and writes go
 * through a post delegate. The channel and the delegate are both signed with the same participant.
 */
using System;
using System.Reactive.Linq;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Logging;

namespace NorleRo.Reactive;

public static class BusParticipantHandleExtensions
{
	/// <summary>
	/// Compares by ID only. A value with the same ID but other changed contents is not posted.
	/// </summary>
	public static void PostWhenChanged<TValue>(this BusParticipantHandle<TValue> self, TValue value) where TValue : IHasID
	{
		if (!self.HasValue || self.Value.ID != value.ID)
			self.Post(value);
	}
}

public class BusParticipantHandle<TValue> : IOptional<TValue>
{
	private IChannel<TValue> channel { get; }
	public IChannel<TValue> Channel => channel;
	public TValue Value => channel.Value;
	public bool HasValue => channel.HasValue;
	public IObservable<TValue> Pull { get; }

	public void Post(TValue value) => _post(value);

	/// <summary>
	/// This no-op is replaced in the constructor by the bus's signed poster.
	/// </summary>
	private Invoker<TValue> _post = value => { };

	public BusParticipantHandle(IBus<TValue> self, LogSigniature participant)
	{
		channel = self.Channel;
		Pull = channel.Sign(participant);
		_post = self.Sign(participant);
	}
}
