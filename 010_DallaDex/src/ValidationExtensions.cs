/*
 * Helpers for validation results. SetMessage sets the comment on the given result and returns it
 * for chaining. AsValidationStream maps each item from an observable or an emitter's stream
 * through Validate, giving one result per input.
 */
using System.Reactive.Linq;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Helpers;
using NorleRo.Processing;
using NorleRo.Reactive;

namespace DallaDex
{
    public static class ValidationExtensions
    {
        public static ValidationFailable<TType> SetMessage<TType>(this ValidationFailable<TType> valid, InfoString message)
        {
            // This changes the passed object in place; no copy is made.
            valid.Comment = message;
            return valid;
        }

        public static IObservable<ValidationFailable<TOutput>> AsValidationStream<TInput,TOutput>(this IValidation<TInput, TOutput> self, IObservable<TInput> input) =>
            input.Select(self.Validate);
        public static IObservable<ValidationFailable<TOutput>> AsValidationStream<TInput,TOutput>(this IValidation<TInput, TOutput> self, IEmitter<TInput> input) =>
             input.Stream.Select(self.Validate);


    }
}
