/*
 * Links two Selection buses so that at most one holds a non-empty selection. Participation helpers
 * wrap a sender and a purpose into a BusParticipantHandle. Other helpers wrap an ICanChange as a
 * channel and build a bus over a list channel.
 */
using MoreLinq;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Logging;

namespace NorleRo.Reactive;

using System;
using System.Reactive.Linq;
public static class BusLogic
{
	public static IDisposable SelectionsExclusiveOr(IBus<Selection> self, IBus<Selection> other, IOwner owner) =>
		BusExtensions.SynchronizeExclusiveOr(self, other, owner);
}

public static class BusExtensions
{
	public static IDisposable SynchronizeExclusiveOr(
		this IBus<Selection> self,
		IBus<Selection> other,
		IOwner owner) => self.SynchronizeExclusiveOr(other, (owner, nameof(SynchronizeExclusiveOr)));

	/// <summary>
	/// Both handles are signed with the same owner. A non-empty selection on either side posts an
	/// empty Selection to the other side. For example, selecting two items on self clears other.
	/// The empty selection that then arrives on other has Count 0, so it does not bounce back, and
	/// no loop forms. Disposing the result ends both subscriptions.
	/// </summary>
	public static IDisposable SynchronizeExclusiveOr(
		this IBus<Selection> self,
		IBus<Selection> other,
		LogSigniature owner)
	{
		var firstSelection = self.Participate(owner);
		var secondSelection = other.Participate(owner);

		return NorleRo.CleanUp.Disposables.Collect(
			firstSelection.Subscribe(selection =>
			{
				if (selection.Count > 0)
					secondSelection.Post(new Selection());
			}),
			secondSelection.Subscribe(selection =>
			{
				if (selection.Count > 0)
					firstSelection.Post(new Selection());
			})
		);
	}

	public static IChannel<TValue> AsChannel<TValue>(this ICanChange<TValue> self) =>
		new Channel<TValue>(self);

	/// <summary>
	/// Builds exactly the same handle as Participate.
	/// </summary>
	public static BusParticipantHandle<TValue> SubParticipant<TValue>(this IBus<TValue> self, LogSigniature participant) =>
		new BusParticipantHandle<TValue>(self, (new Participant(participant.sender as IOwner ?? IOwner.Fix(participant.sender)), participant.Purpose));

	/// <summary>
	/// A sender that is not an IOwner is wrapped through IOwner.Fix before it becomes a
	/// Participant.
	/// </summary>
	public static BusParticipantHandle<TValue> Participate<TValue>(this IBus<TValue> self, LogSigniature participant) =>
		new BusParticipantHandle<TValue>(self, (new Participant(participant.sender as IOwner ?? IOwner.Fix(participant.sender)), participant.Purpose));

	public static BusParticipantHandle<TValue> Participate<TValue>(this IBus<TValue> self, IOwner sender, string Purpose) =>
		self.Participate(new LogSigniature(sender, Purpose));

	public static IDisposable Subscribe<TValue>(this BusParticipantHandle<TValue> self, System.Action<TValue> subscription) =>
		self.Pull.Subscribe(subscription);

	public static BusChannel<TValue> CreateBus<TValue>(this IListChannel<TValue> self, LogSigniature owner) =>
					new BusChannel<TValue>(self, owner);
}
