/*
 * Result types for checks. Validation holds a success flag and a message, and ErrorDetection adds
 * an optional error token. ValidationObject counts as successful exactly when its message is
 * empty. Strings convert to failures, and booleans convert to results with a stock failure
 * message.
 */
using NorleRo.Generics;
using NorleRo.Interfaces;
using System.Collections.Concurrent;

namespace NorleRo.Classes;
public class Validation : IValidation
{
    public bool Success { get; protected set; }
    public static implicit operator Validation(string error) => new Validation(error);
    /// <summary>
    /// A failed result built from false gets the text "Validation Failed" so it still has something
    /// to show; true keeps an empty message.
    /// </summary>
    public static implicit operator Validation(bool valid) => new(valid) { Message = valid ? "" : "Validation Failed" };
    public static implicit operator bool(Validation valid) => valid.Success;
    public string Message { get; init; } = "";
    public Validation(bool isValid) => Success = isValid;
    public Validation(string errorMessage) : this(false) => Message = errorMessage;
    protected Validation(Validation copy)
    {
        Message = copy.Message;
        Success = copy.Success;
    }
    protected Validation() => Success = false;
    public override string ToString()
    {
        if (!Success) return $"Error: {Message}";
        return "Success";
    }
}

public class ErrorDetection<TError> : Validation, IOptional<TError>
{
    public static implicit operator ErrorDetection<TError>(string error) => new ErrorDetection<TError>(error);
    /// <summary>
    /// Starts from the failing string constructor, then the initializer overwrites both Success and
    /// Message with values derived from the bool.
    /// </summary>
    public static implicit operator ErrorDetection<TError>(bool valid) => new ErrorDetection<TError>("")
    {
        Success = valid,
        Message = valid ? "" : "Validation Failed"
    };

    public TError Value { get; private set; }
    /// <summary>
    /// Reports a value only when a token exists and the check failed; a successful result has no
    /// value even if a token is set.
    /// </summary>
    public bool HasValue => Value != null && !Success;
    public ErrorDetection(string error, TError token) : base(error) => Value = token;
    /// <summary>
    /// Copies both the message and the success flag of the given validation.
    /// </summary>
    public ErrorDetection(Validation validation) : base(validation.Message) => Success = validation.Success;
    public ErrorDetection(string error) : base(error) { }
}

public class ValidationObject : IValidation
{
    public bool Success => string.IsNullOrEmpty(Message);
    public string Message { get; init; } = string.Empty;
}
