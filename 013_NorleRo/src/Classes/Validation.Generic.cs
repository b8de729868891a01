/*
 * Validation that carries a value on success. A value converts to a successful result, while a
 * string or an exception converts to a failed one with that message. Reading Value from a failure
 * throws ValidationException carrying the message, so callers should check Success or HasValue
 * first.
 */
using System.Diagnostics;

using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Types;
using System.Collections.Concurrent;

namespace NorleRo.Classes;

public class Validation<TValue> : Validation, IOptional<TValue>
{
    /// <summary>
    /// The message is the exception's full type name, a colon, and the exception's message.
    /// </summary>
    public static implicit operator Validation<TValue>(Exception error) => new($"{error.GetType()} : {error.Message}");
    public static implicit operator Validation<TValue>(string error) => new(error);
    public static implicit operator Validation<TValue>(TValue value) => new(value);

    public Validation(string errorMessage) : base(errorMessage) { }
    public Validation(TValue value) : base(true) => Value = value;

    public bool HasValue => Success;
    [DebuggerHidden]
    public static implicit operator TValue(Validation<TValue> value) => value.Value;

    [DebuggerHidden]
    public TValue Value
    {
        [DebuggerHidden]
        get
        {
            if (!Success) throw new ValidationException(Message);

            return _value;
        }

        set => _value = value;
    }
    TValue _value;

    public override string ToString() => Success ? $"{Value}" : Message;
}
