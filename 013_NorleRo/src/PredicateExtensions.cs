using NorleRo.Linq;

namespace NorleRo;

public static class PredicateExtensions
{
    public static Predicate<TValue> And<TValue>(this Predicate<TValue> self, Predicate<TValue> also)
    {
        // Short-circuits: also is not called once self returns false.
        return v => self(v) && also(v);
    }

    /// <summary>
    /// Executes action if given predicate yields true on given value
    /// If it yields false: does nothing
    /// </summary>
    public static void Then<TValue>(this Predicate<TValue> self, TValue value, Action<TValue> ontrue)
    {
        if (self(value))
            ontrue(value);
    }

    /// <summary>
    /// Use in conjuction with Predicate(); e.g.
    /// if the Predicate(() => x == 3)
    ///     .Then(() => printf("Whoah now this just happened"))
    /// </summary>
    public static void Then(this Predicate self, Action onTrue)
    {
        // A false result falls through to an empty action.
        self.Then(onTrue, () => {});
    }
    
    /// <summary>
    /// <see cref="Then(Predicate,Action)"/>
    /// </summary>
    public static void Then(this Predicate self, Action onTrue, Action onFalse)
    {
        if (self())
            onTrue();
        else
            onFalse();
    }
    
    public static Predicate<TValue> CombinePredicates<TValue>(this IEnumerable<Predicate<TValue>> self)
    {
        return value =>
        {
            // Any-match: an empty sequence yields false. self is enumerated again on every call.
            return self.Any(p => p.Invoke(value));
        };
    }

    /// <summary>
    /// Fixes me as the second argument, so the result tests self(other, me).
    /// </summary>
    public static Predicate<TValue> Compare<TValue>(this EqualityPredicate<TValue> self, TValue me) => other => self(other, me);
}
