/*
 * Splits a sequence or a dictionary into the items that pass a predicate and those that fail it.
 * The sequence overloads return lazy Where queries, so each time a query is enumerated it walks
 * the source again and calls the predicate again. The tuple overload forces both queries into
 * arrays. The dictionary overload walks the source once and copies each pair into one of two new
 * dictionaries.
 */
namespace NorleRo.Linq
{
    public static class LinqAlgorithmExtensions
    {
        public static IEnumerable<TItem> SplitOnPredicate<TItem>(this IEnumerable<TItem> self, Predicate<TItem> predicate, out IEnumerable<TItem> TrueEnum, out IEnumerable<TItem> FalseEnum)
        {
            // Nothing runs here; both queries keep a reference to the source and test it only when
            // enumerated.
            TrueEnum = self.Where(item => predicate(item));
            FalseEnum = self.Where(item => !predicate(item));
            return TrueEnum;
        }
        public static IEnumerable<TItem> SplitOnPredicate<TItem>(this IEnumerable<TItem> self, Predicate<TItem> predicate, out IEnumerable<TItem> FalseEnum)
        {
            var trueEnum = self.Where(item => predicate(item));
            FalseEnum = self.Where(item => !predicate(item));
            return trueEnum;
        }
        public static (TItem[] TrueEnum, TItem[] FalseEnum) SplitOnPredicate<TItem>(this IEnumerable<TItem> self, Predicate<TItem> predicate)
        {
            IEnumerable<TItem> FalseEnum;
            var trueEnum = self.SplitOnPredicate(predicate, out FalseEnum);
            // ToArray enumerates the source twice, once per query, so a 3-item source costs 6
            // predicate calls.
            return (trueEnum.ToArray(), FalseEnum.ToArray());
        }

        public static void SplitOnPredicate<TKey, TValue>(this IDictionary<TKey, TValue> self,
                                                          Func<TKey, TValue, bool> predicate,
                                                          out IDictionary<TKey, TValue> TrueDict, 
                                                          out IDictionary<TKey, TValue> FalseDict)
        {
            TrueDict = new Dictionary<TKey, TValue>();
            FalseDict = new Dictionary<TKey, TValue>();
            foreach (var next in self.KeyValues())
            {
                // Each pair is tested once and lands in exactly one of the two result
                // dictionaries.
                if (predicate(next.Key, next.Value))
                    TrueDict.Add(next);
                else
                    FalseDict.Add(next);
            }
        }
    }
}
