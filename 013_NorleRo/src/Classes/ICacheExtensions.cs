/*
 * Reduce partially applies CacheHitPredicate delegates by fixing their leading keys. GetPredicate
 * builds a predicate over the inner keys of one outer key. StoredValues lazily lists stored pairs
 * and skips any key whose lookup fails.
 */
using System.Collections.Generic;
using NorleRo.Extensions;

namespace NorleRo.Classes
{
    public static class ICacheExtensions
    {

        public static CacheHitPredicate<TKey3> Reduce<TKey1, Tkey2, TKey3>(this CacheHitPredicate<TKey1, Tkey2, TKey3> self, TKey1 key, Tkey2 key2)
        {
            // Fixes both leading keys in turn, so for a predicate p, Reduce(p, a, b)(c) calls p(a,
            // b, c).
            return self.Reduce<TKey1, Tkey2, TKey3>(key).Reduce(key2);
        }

        public static CacheHitPredicate<Tkey2, TKey3> Reduce<TKey1, Tkey2, TKey3>(this CacheHitPredicate<TKey1, Tkey2, TKey3> self, TKey1 key)
        {
            return (k2,k3) => self(key, k2, k3);
        }

        public static CacheHitPredicate<Tkey2> Reduce<TKey1, Tkey2>(this CacheHitPredicate<TKey1, Tkey2> self, TKey1 key)
        {
            return (k2) => self(key, k2);
        }


        public static CacheHitPredicate<TKey2> GetPredicate<TKey,TKey2,TValue>(this ICache<TKey, TKey2, TValue> self,TKey key)
        {
            // The outer lookup runs on each call, so the predicate sees later changes to the
            // cache.
            return (key2) =>
                self.TryGet(key, out var local)
                && local.CacheHit(key2);
        }

        public static IEnumerable<(TKey, IEnumerable<(TKey2, TValue)>)> StoredValues<TKey,TKey2,TValue>(this ICache<TKey, TKey2, TValue> self)
        {
            foreach(var key in self.StoredKeys())
            {
                // A key listed by StoredKeys but no longer retrievable is skipped rather than
                // reported.
                if (self.TryGet(key, out var localCache))
                {
                    // The inner sequence is also lazy, so it is read only when enumerated.
                    yield return (key, localCache.StoredValues());
                }
            }
        }

        public static IEnumerable<(TKey, TValue)> StoredValues<TKey, TValue>(this ICache<TKey, TValue> self)
        {
            foreach (var key in self.StoredKeys())
            {
                if (self.TryGet(key, out var value))
                {
                    yield return (key, value);
                }
            }
        }
    }
}
