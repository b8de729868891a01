/*
 * Declares a validator turning an input into a failable validated output.
 */
using System.Collections.Immutable;

namespace NorleRo.Classes;

public interface IValidation<TInput, TOutput>
{
    ValidationFailable<TOutput> Validate(TInput input);

}
