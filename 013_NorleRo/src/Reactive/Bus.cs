using System;
using System.Diagnostics;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Logging;

namespace NorleRo.Reactive;

public static class IBusExtensions
{
    /// <summary>
    /// Skips updates this subscriber made itself, so two-way bindings do not echo back.
    /// </summary>
    public static IDisposable Subscribe<TValue>(this IBus<TValue> self, object subscriber, Action<TValue> onValue)
    {
        return self.Subscribe((sender, value) =>
        {
            if (sender != subscriber)
                onValue(value);
        });
    }
}

[DebuggerDisplay("{Value}")]
public class Bus<TValue> : Changeable<TValue>, IBus<TValue>, IMayHaveOwner
{
    private readonly TValue empty;
    private object sender;

    public string Name { get; set; } = typeof(TValue).Name;
    public object Owner { get; set; }
    public IChannel<TValue> Channel { get; }

    public static implicit operator TValue(Bus<TValue> bus)
    {
        return bus.Value;
    }

    /// <summary>
    /// Compares against the empty marker with the static object.Equals, so a null Value is handled.
    /// </summary>
    public bool HasValue => !object.Equals(Value, empty);

    public Bus(TValue empty) : base(empty)
    {
        this.empty = empty;
        sender = this;
        Owner = this;
        Channel = new Channel<TValue>(this);
    }

    public Bus() : this(default!)
    {
    }

    /// <summary>
    /// Posts through the returned invoker are set with the signature's sender, so subscribers can
    /// tell them apart, and are logged under the signature.
    /// </summary>
    public Invoker<TValue> Sign(LogSigniature signature)
    {
        var participant = signature.sender as IOwner ?? IOwner.Empty;
        return value =>
        {
            var (requested, log) = this.LoggingRequestedIn(participant);
            if (requested)
                log(participant, () => signature.Purpose + " -> " + Friendly.Anonymous(value));
            Set(signature.sender, value);
        };
    }

    public virtual void Reset(object sender)
    {
        this.sender = sender;
        Set(empty);
    }

    /// <summary>
    /// Only an actual change records the sender and notifies; setting an equal value does nothing.
    /// </summary>
    public virtual void Set(object sender, TValue value)
    {
        if (!value.Equals(Value))
        {
            this.sender = sender;
            Set(value);
        }
    }

    public IDisposable Subscribe(Message<TValue> action)
    {
        return this.Subscribe(value => action(sender, value));
    }
}
