/*
 * Drops null results from sequences, with or without a projection first.
 */
namespace NorleRo.Linq;

public static class LinkSelectorExtensions
{
    /// <summary>
    /// For a value-type TResult, the null check never fails, so nothing is dropped.
    /// </summary>
    public static IEnumerable<TResult> SelectNotNull<TValue, TResult>(this IEnumerable<TValue> self, Func<TValue, TResult> cast) => self.Select(i => cast(i)).Where(x => x != null);
    public static IEnumerable<TValue> SelectNotNull<TValue>(this IEnumerable<TValue> self, Func<TValue, TValue> selector) => self.Select(selector).SelectNotNull();
    public static IEnumerable<TValue> SelectNotNull<TValue>(this IEnumerable<TValue> self) => self.Where(x => x != null);
}
