/*
 * Lets one callback listen to two sources at once, given as a pair in either order. The swapped
 * overloads reorder the pair and forward the call. Each call returns a single disposable that ends
 * both subscriptions.
 */
using System.Reactive;
using System.Reactive.Linq;
using NorleRo.CleanUp;
using NorleRo.Reflexion;
using NorleRo.SystemClasses;
using static System.Net.Mime.MediaTypeNames;

namespace NorleRo.Reactive;

using System;

/// <summary>
/// A value whose changes are announced by Changed.
/// </summary>
public interface ICanChange<TValue> : ICanChange, NorleRo.Interfaces.IHasValue<TValue>
{
}

public static class ICanChangeSubscriptionExtensions
{
	public static (T2, T1) SwapTuple<T1, T2>(this (T1, T2) self) => (self.Item2, self.Item1);
	public static IDisposable Subscribe(this (ICanChange, ISignal) self, Action onValue) =>
		Disposables.Collect(
			self.Item1.Changed.Subscribe(onValue),
			self.Item2.Subscribe(onValue));
	public static IDisposable Subscribe(this (ISignal, ICanChange) self, Action onValue) =>
		self.SwapTuple().Subscribe(onValue);

	/// <summary>
	/// The task finishes after the first notification from either source sets the event. The wait
	/// runs on a pool thread, not the caller's thread.
	/// </summary>
	public static Task Await(this (ISignal, ICanChange) self)
	{
		var lockSlim = new ManualResetEventSlim();
		self.Subscribe(lockSlim.Set);
		return Task.Run(lockSlim.Wait);
	}

	public static IDisposable Subscribe<TValue>(this (ICanChange<TValue>, IObservable<TValue>) self, Action<TValue> onValue) =>
		Disposables.Collect(
			self.Item1.Subscribe(onValue, true),
			self.Item2.Subscribe(onValue));

	public static IDisposable Subscribe<TValue>(this (IObservable<TValue>, ICanChange<TValue>) self, Action<TValue> onValue) =>
		self.SwapTuple().Subscribe(onValue);
}



public static class Changeables
{
	/// <summary>
	/// Wraps a fixed value as an ICanChange.
	/// </summary>
	public static ICanChange<TValue> Just<TValue>(TValue value) => new ReadOnlyChangingObject<TValue>(value);
}
