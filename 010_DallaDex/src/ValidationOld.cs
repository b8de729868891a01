/*
 * Holds a validity flag and an info message, and a generic subclass adds a value. The static
 * factories build error or ok results. The generic factories pair a base result with a value, and
 * Error<TType> stores default as the value. One constructor turns a Failable into a validation and
 * uses the exception message as the error text.
 */
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DallaDex
{
    public class ValidationOld : IValidationOld
    {
        public bool Valid { get; }
        public InfoString Info { get; protected set; }

        public static ValidationOld Error(string s) => new ValidationOld(false, InfoString.Error(s));
        /// <summary>
        /// An ok result carries an empty text with the Ok kind rather than a null Info.
        /// </summary>
        public static ValidationOld Ok() => new ValidationOld(true, InfoString.Ok(""));
        public static ValidationOld<TType> Error<TType>(string s) => new ValidationOld<TType>(ValidationOld.Error(s), default!);
        public static ValidationOld<TType> Ok<TType>(TType value) => new ValidationOld<TType>(ValidationOld.Ok(), value);
        public static ValidationOld<TType> Set<TType>(ValidationOld v, TType value) => new ValidationOld<TType>(v, value);
        /// <summary>
        /// Info stays null when only the flag is given.
        /// </summary>
        public ValidationOld(bool valid) { Valid = valid; }
        public ValidationOld(bool valid, InfoString info) :this(valid)
        {
            Info = info;
        }

        /// <summary>
        /// Copies the flag and shares the same InfoString instance, so changing its Text affects
        /// both objects.
        /// </summary>
        public ValidationOld(ValidationOld other):this(other.Valid,other.Info) { }

        /// <summary>
        /// On success Info stays null. On failure the Failable must hold an exception, whose
        /// message becomes an Error-kind InfoString.
        /// </summary>
        public ValidationOld(Failable result)
        {
            Valid = result.Success;
            if(!Valid)Info = InfoString.Error(result.Exception!.Message);
        }
    }

    public class ValidationOld<TType> : ValidationOld, IValidationOld<TType>
    {
        public TType Value { get; private set; }

        /// <summary>
        /// Takes the flag and info from other and adds the value, which is how the Set and Ok
        /// factories build results.
        /// </summary>
        public ValidationOld(ValidationOld other, TType value) : base(other)
        {
            Value = value;
        }
        /// <summary>
        /// Info stays null with this overload, as in the base constructor that takes only the flag.
        /// </summary>
        public ValidationOld(bool valid, TType result) : base(valid)
        {
            Value = result;
        }
        public ValidationOld(bool valid, TType result, InfoString message) : base(valid, message)
        {
            Value = result;
        }
    }
}
