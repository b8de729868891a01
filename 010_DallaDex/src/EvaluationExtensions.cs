/*
 * Chains evaluators into a single composite evaluator.
 */
namespace DallaDex
{
    public static class EvaluationExtensions
    {
        public static IEvaluate<TType> Concat<TType>(this IEvaluate<TType> self, IEvaluate<TType> other)
        {
            // An existing composite on either side is changed in place and returned rather than
            // copied.
            if(self is EvaluationComposite<TType> composite)
            {
                composite.Add(other);
                return composite;
            }

            // When only other is a composite, self is appended after other's items, so it is
            // evaluated last.
            if (other is EvaluationComposite<TType> composite2)
            {
                composite2.Add(self);
                return composite2;
            }
            // Neither side is a composite, so a new composite holds self then other, in that
            // order.
            EvaluationComposite<TType> newComposite = new EvaluationComposite<TType>();
            newComposite.Add(self);
            newComposite.Add(other);
            return newComposite;
        }

    }
}
