/*
 * Looks up each requested key, yielding null for a missing one, and hands the results to
 * SelectNotNull; TValue is limited to classes so that null can mark a miss.
 */
using NorleRo.Linq;

namespace NorleRo.Extensions
{
    public static class DictionarySelectorExtensions
    {
        public static IEnumerable<TValue> Map<TKey, TValue>(this IDictionary<TKey, TValue> self, IEnumerable<TKey> keys) where TValue : class
        {
            return keys.SelectNotNull(k => self.TryGetValue(k, out var v) ? v : null);
        }
    }
}
