/*
 * Observable value holders. Changeable raises its Changed signal whenever NotifyChanged is called.
 * Changeable<TValue> calls NotifyChanged on every Value assignment, and Set_NoEvent is the way to
 * store without notifying. ThrottledChangeable sends those notifications through a
 * FinallyDebouncer. TransitiveChangable reuses a signal it is given and reads its value from a
 * getter each time.
 */
using System;
using System.Diagnostics;
using System.Reactive.Subjects;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace NorleRo.Reactive
{
	[DebuggerStepThrough]
	public class Changeable : IChangable
	{

		public ISignal Changed => changed;
		public virtual void NotifyChanged()
		{
			changed.Notify();
		}

		private Signal changed { get; } = new();
	}

	[DebuggerStepThrough]
	public class Changeable<TValue> : Changeable, IDynamicProperty<TValue>
	{
		public static implicit operator TValue(Changeable<TValue> c) => c.Value;
		private TValue brackingField;
		public Changeable(TValue init) => brackingField = init;
		/// <summary>
		/// Notifies on every assignment, even when the new value equals the old one.
		/// </summary>
		public TValue Value { get => brackingField; set  { brackingField = value; NotifyChanged(); } }
		public void Set_NoEvent(TValue value) => brackingField = value;
		public void Set(TValue value) => Value = value;
	}


	public class TransitiveChangable<TValue> : ICanChange<TValue>
	{
		private readonly Getter<TValue> value;

		public ISignal Changed { get; }
		/// <summary>
		/// Nothing is cached: every read calls the getter.
		/// </summary>
		public TValue Value => value();

		public TransitiveChangable(ISignal changed, Getter<TValue> value) =>
			(Changed, this.value) =
			(changed, value);

		public TransitiveChangable(Subscription onSubscribed, Getter<TValue> value) :
			this(new TransitiveSignal(onSubscribed), value)
		{ }
	}

	public class ThrottledChangeable<TValue> : Changeable<TValue>
	{
		FinallyDebouncer throttle;
		/// <summary>
		/// The debouncer is given base.NotifyChanged, which goes straight to the signal. That keeps
		/// its callback from re-entering this override and looping back into the throttle.
		/// </summary>
		public ThrottledChangeable(TValue init, TimeSpan Throttle) : base(init) { this.throttle = new FinallyDebouncer(base.NotifyChanged) { Throttle = Throttle }; }
		public override void NotifyChanged() => throttle.Notify();
	}
}
