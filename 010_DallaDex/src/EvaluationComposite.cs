/*
 * Combines evaluators into one that is valid only when every item accepts the input, and otherwise
 * returns the first failing result.
 */
using NorleRo.Classes;

namespace DallaDex
{
    public class EvaluationComposite<TType> : CompositeObject<IEvaluate<TType>>, IEvaluate<TType>
    {
        public ValidationOld Validate(TType input)
        {
            IEnumerable<ValidationOld> results = items.Select(vali=>vali.Validate(input));
            bool valid = results.All(r => r.Valid);
            if (valid) return ValidationOld.Ok();
            // The Select is lazy, so the items are validated again while searching for the first
            // failure.
            return results.First(r => !r.Valid);
        }
    }
}
