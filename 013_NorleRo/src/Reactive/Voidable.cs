/*
 * An optional value with a change signal. Set and Clear update the backing Optional and notify
 * every time, even when nothing changed. Value exposes the Optional itself, while the explicit
 * IHasValue.Value and the implicit conversion read the held value directly.
 */
using NorleRo.Generics;

namespace NorleRo.Reactive;

public class Voidable<TValue> : IVoidable<TValue>
{
    private Optional<TValue> _backingField = new();

    public ISignal Changed => changed;

    private Signal changed = new();

    public bool HasValue => _backingField.HasValue;

    public IOptional<TValue> Value => _backingField;

    public void Clear()
    {
        _backingField.Clear();
        changed.Notify();
    }

    public void Set(TValue value)
    {
        _backingField.Value = value;
        changed.Notify();
    }

    TValue NorleRo.Interfaces.IHasValue<TValue>.Value => _backingField.Value;

    public static implicit operator TValue(Voidable<TValue> value)
    {
        return value.Value.Value;
    }
}
