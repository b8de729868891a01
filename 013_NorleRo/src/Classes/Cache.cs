/*
 * Cache<TKey,TValue> puts a TimedDictionary behind the ICache interface. The two-key Cache keeps
 * one inner ICache per outer key and creates it on demand when a value is first stored under that
 * key. CacheExtensions perform two-key lookups and removals by going through the outer entry to
 * the inner cache. CacheSelector shows a source cache under another value type by converting
 * values as they are read.
 */
using System;
using System.Collections.Generic;
using NorleRo.Extensions;

namespace NorleRo.Classes
{
    public class Cache<TKey, TValue> : ICache<TKey, TValue>
    {
        /// <summary>
        /// Protected, so derived caches can work on the dictionary directly.
        /// </summary>
        protected TimedDictionary<TKey, TValue> localCache = new TimedDictionary<TKey, TValue>();

        public int Count => localCache.Count;

        public virtual bool CacheHit(TKey key) => localCache.ContainsKey(key);

        public virtual void Remove(TKey key)
        {
            localCache.TryRemove(key);
        }

        public virtual bool TryGet(TKey key, out TValue value)
        {
            // On a miss, the null-forgiving out leaves value at its default.
            return localCache.TryGetValue(key, out value!);
        }

        public virtual void Update(TKey key, TValue value)
        {
            localCache.AddOrUpdate(key, value);
        }

        public IEnumerable<TKey> StoredKeys()
        {
            return localCache.Keys;
        }
    }


    public static class CacheExtensions
    {

        /// <summary>
        /// Succeeds only when both the outer and the inner lookup hit; on any miss value stays
        /// default.
        /// </summary>
        public static bool TryGet<TKey1, TKey2, TValue>(this ICache<TKey1, TKey2, TValue> self, TKey1 key1, TKey2 key2, out TValue? value)
        {
            value = default;

            if (self.TryGet(key1, out ICache<TKey2, TValue>? localCache) && localCache!.TryGet(key2, out value))
                return true;

            return false;

        }
        public static bool CacheHit<TKey1, TKey2, TValue>(this ICache<TKey1, TKey2, TValue> self, TKey1 key1, TKey2 key2)
        {
            return self.TryGet(key1, out ICache<TKey2, TValue>? localCache) && localCache!.CacheHit(key2);
        }
        /// <summary>
        /// Once the inner cache is empty its outer key is dropped too: with inner {a}, removing
        /// (key1, a) removes key1, so StoredKeys never lists empty groups.
        /// </summary>
        public static void Remove<TKey1, TKey2, TValue>(this ICache<TKey1, TKey2, TValue> self, TKey1 key1, TKey2 key2)
        {
            if (self.TryGet(key1, out ICache<TKey2, TValue>? localCache))
            {
                localCache!.Remove(key2);

                if (localCache.Count == 0)
                {
                    self.Remove(key1);
                }
            }

        }
    }

    /// <summary>
    /// Implements both the two-key view and the plain view of an outer key mapped to an inner
    /// cache, so the single-key extensions also apply.
    /// </summary>
    public class Cache<TKey, TKey2, TValue> : ICache<TKey, TKey2, TValue>, ICache<TKey, ICache<TKey2, TValue>>
    {
        private TimedDictionary<TKey, ICache<TKey2, TValue>> localCache = new TimedDictionary<TKey, ICache<TKey2, TValue>>();


        public int Count => localCache.Count;

        public virtual bool CacheHit(TKey key) => localCache.ContainsKey(key);

 
        public virtual bool TryGet(TKey key, out ICache<TKey2, TValue> value)
        {
            return localCache.TryGetValue(key, out value);
        }

        public virtual void Update(TKey key, ICache<TKey2, TValue> value)
        {
            localCache.AddOrUpdate(key, value);
        }

        /// <summary>
        /// Virtual hook that lets derived caches supply another inner cache type for a new outer
        /// key.
        /// </summary>
        protected virtual ICache<TKey2, TValue> createEmpty(TKey key) => new Cache<TKey2, TValue>();


        /// <summary>
        /// Creates and registers the inner cache before storing into it, so the first write under a
        /// new outer key works without setup.
        /// </summary>
        public void Update(TKey key, TKey2 key2, TValue value)
        {
            if (!TryGet(key, out var localCache))
            {
                localCache = createEmpty(key);
                Update(key, localCache);
            }

            localCache.Update(key2, value);
        }

        public IEnumerable<TKey> StoredKeys() => localCache.Keys;

        public void Remove(TKey key)
        {
            localCache.TryRemove(key);
        }
    }

    /// <summary>
    /// Reads, counts, key listing and removal all pass through to the source; cast runs again on
    /// each successful TryGet.
    /// </summary>
    public class CacheSelector<TKey, TValue, TTarget> : ICache<TKey, TTarget>
    {
        private readonly ICache<TKey, TValue> source;
        private readonly Func<TValue, TTarget> cast;

        public CacheSelector(ICache<TKey, TValue> source, Func<TValue, TTarget> cast)
        {
            this.source = source;
            this.cast = cast;
        }

        public int Count => source.Count;

        public bool CacheHit(TKey key) => source.CacheHit(key);

        public void Remove(TKey key)
        {
            source.Remove(key);
        }

        public IEnumerable<TKey> StoredKeys() => source.StoredKeys();

        public bool TryGet(TKey key, out TTarget value)
        {
            // Set first so the out parameter is assigned even on a miss.
            value = default!;
            if (source.TryGet(key, out TValue v))
            {
                value = cast(v);
                return true;
            }

            return false;
        }

        public void Update(TKey key, TTarget value)
        {
          
        }
    }
}
