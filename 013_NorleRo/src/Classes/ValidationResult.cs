/*
 * A success flag and a message, plus a generic form that carries a value. Implicit conversions
 * turn a string into a failure, a bool into a result, and a value into a success, and let a result
 * be tested directly as a bool.
 */
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Classes
{
    public class ValidationResult : IHasResult, IValidation
    {
        public static implicit operator ValidationResult(string error) => new ValidationResult(error);
        /// <summary>
        /// false gets the message "Validation Failed"; true gets an empty one.
        /// </summary>
        public static implicit operator ValidationResult(bool valid) => new ValidationResult(valid) { Message = valid ? "" : "Validation Failed" };
        public static implicit operator bool(ValidationResult valid) => valid.Success;


        public bool Success { get; protected set; } = false;

        public string Message { get; init; } = "";

        public ValidationResult(bool isValid) => Success = isValid;
        public ValidationResult(string errorMessage) : this(false) => Message = errorMessage;

        public override string ToString() => Success? "Success" : "Error: " + Message;
    }

    public class ValidationResult<TValue> : ValidationResult, IOptional<TValue>
    {
        public static implicit operator ValidationResult<TValue>(string error) => new ValidationResult<TValue>(error);
        public static implicit operator ValidationResult<TValue>(TValue value) => new ValidationResult<TValue>(value);

        public ValidationResult(string errorMessage) : base(errorMessage) { }

        /// <summary>
        /// Only the value constructor sets Value; a failure built from a string leaves it at
        /// default.
        /// </summary>
        public ValidationResult(TValue value) : base(true) => Value = value;
        public bool HasValue => Success;
        public TValue Value { get; }

        /// <summary>
        /// Prints the value on success and only the message on failure, with no "Error:" prefix.
        /// </summary>
        public override string ToString() => Success? $"{Value}" : Message;

    }
}
