/*
 * Validation outcomes with an IsValid flag and a comment, plus a generic form that also carries a
 * value. Ok and Fail build them, and failures take their comment from a string, an exception or
 * another validation. Implicit conversions turn Failable results into validations and validations
 * into ValidationResult.
 */
using System;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Classes
{
    public static class ValidationExtensions
    {
        /// <summary>
        /// A success keeps the value; a failure keeps only the exception's message as its comment.
        /// </summary>
        public static ValidationFailable<TType> AsValidation<TType>(this Failable<TType> self)
        {
            if (self.HasValue)
                return ValidationFailable.Ok(self.Value);
            return ValidationFailable.Fail<TType>(self.Exception.Message);
        }
    }

    public class ValidationFailable : IHasComment
    {

        /// <summary>
        /// IsValid becomes Success and Comment becomes Message.
        /// </summary>
        public static implicit operator ValidationResult(ValidationFailable val) => new ValidationResult(val.IsValid) { Message = val.Comment };
        /// <summary>
        /// This conversion always gives a failed validation whose comment is f.Exception.Message.
        /// </summary>
        public static implicit operator ValidationFailable(Failable f) => Fail(f.Exception.Message);
        public bool IsValid { get; } = false;
        public string Comment { get; set; } = "";

        public ValidationFailable(bool isValid) { IsValid = isValid; }

        public static ValidationFailable<TType> Ok<TType>(TType value) => new ValidationFailable<TType>(true, value);
        /// <summary>
        /// Failures hold default(TType) as their value.
        /// </summary>
        public static ValidationFailable<TType> Fail<TType>() => new ValidationFailable<TType>(false, default);
        public static ValidationFailable<TType> Fail<TType>(ValidationFailable other) => new ValidationFailable<TType>(false, default) { Comment = other.Comment };
        public static ValidationFailable<TType> Fail<TType>(Exception ex) => new ValidationFailable<TType>(false, default) { Comment = ex.Message };

        public static ValidationFailable Fail(Exception ex) => new ValidationFailable(false) { Comment = ex.Message };
        public static ValidationFailable<TType> Fail<TType>(string comment) => new ValidationFailable<TType>(false, default) { Comment = comment };

        public static ValidationFailable Ok() => new ValidationFailable(true);
        public static ValidationFailable Fail() => new ValidationFailable(false);
        public static ValidationFailable Fail(string comment) => new ValidationFailable(false) { Comment = comment };
    }

    public class ValidationFailable<TType> : ValidationFailable, IOptional<TType>
    {
        /// <summary>
        /// A plain value always converts to a valid result.
        /// </summary>
        public static implicit operator ValidationFailable<TType>(TType val) => Ok(val);
        public static implicit operator ValidationFailable<TType>(Failable<TType> f) => f.AsValidation();
        public ValidationFailable(bool valid, TType value) : base(valid) => Value = value;
        /// <summary>
        /// HasValue follows IsValid, so a failed result reports no value even though Value holds
        /// default.
        /// </summary>
        public bool HasValue => IsValid;
        public TType Value { get; }
    }
}
