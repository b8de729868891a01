/*
 * Read-only changeable values defined by a getter. One form mirrors another ICanChange and shares
 * its signal. The other pairs a getter with a new signal, and the only way to fire that signal is
 * the notify action handed back through the out parameter. DynamicBool is the bool form.
 */
using System;
using NorleRo.Classes;

namespace NorleRo.Reactive;

public class DynamicBool : DynamicValue<bool>
{
    public DynamicBool(Getter<bool> value, out Action notifyChanged) : base(value, out notifyChanged)
    {
    }
}

public class DynamicValue<TValue> : ICanChange<TValue>
{
    private Getter<TValue> getter;

    public static implicit operator TValue(DynamicValue<TValue> dyn)
    {
        return dyn.Value;
    }

    public ISignal Changed { get; }
    public TValue Value => getter();

    public DynamicValue(ICanChange<TValue> other)
    {
        Changed = other.Changed;
        getter = () => other.Value;
    }

    public DynamicValue(Getter<TValue> value, out Action notifyChanged)
    {
        getter = value;
        Changed = ISignal.Create(out notifyChanged);
    }
}
