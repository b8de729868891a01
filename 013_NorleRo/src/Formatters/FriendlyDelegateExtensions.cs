/*
 * Lazily projects each item to text with a caller-supplied ToString delegate.
 */
namespace NorleRo.Formatters;

public static class FriendlyDelegateExtensions
{
    public static IEnumerable<string> SelectFriendly<TValue>(this IEnumerable<TValue> self, ToString<TValue> formater)
    {
        return self.Select(v => formater.Invoke(v));
    }

}
