/*
 * Wraps Predicate delegates so they can be used with LINQ's Where and Any, including a negated
 * filter. Contains stops at the first matching item.
 */
namespace NorleRo.Linq
{
    public static class LinqPredicateExtensions
    {
        public static IEnumerable<TValue> WhereNotPredicate<TValue>(this IEnumerable<TValue> self, Predicate<TValue> predicate)
        => self.Where(v => predicate(v) is false);
        public static IEnumerable<TValue> WherePredicate<TValue>(this IEnumerable<TValue> self, Predicate<TValue> predicate)
        => self.Where(v => predicate(v));
        public static bool Contains<TValue>(this IEnumerable<TValue> self, Predicate<TValue> predicate)
        => self.Any(v => predicate(v));
    }
}
