/*
 * A changeable property backed either by a caller's getter and setter or by its own captured
 * field. Each write through Value runs the setter first and then signals Changed. Set_NoEvent
 * turns notification off for that one write only.
 */
using System;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

public class DynamicProperty<TValue> : Changeable, IDynamicProperty<TValue>
{
    public TValue Value
    {
        get => property.Value;
        set => property.Value = value;
    }

    private bool doNotify = true;

    public DynamicProperty(Getter<TValue> getter, Action<TValue> setter)
    {
        property = new Property<TValue>(getter, value =>
        {
            setter(value);
            if (doNotify)
                NotifyChanged();
        });
    }

    public DynamicProperty(TValue init)
    {
        var backingField = init;

        property = new Property<TValue>(() => backingField, val =>
        {
            backingField = val;
            if (doNotify)
                NotifyChanged();
        });
    }

    public void Set_NoEvent(TValue value)
    {
        doNotify = false;
        // This goes through the Value setter, so the caller's setter still runs; only the
        // NotifyChanged call is suppressed.
        Value = value;
        doNotify = true;
    }

    public void Set(TValue value) => Value = value;

    public virtual void Notify()
    {
        // Signals Changed without writing, for values that changed behind the getter.
        NotifyChanged();
    }

    private Property<TValue> property;
}
