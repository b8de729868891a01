/*
 * Delegate signatures shared across the library: extracting page data from a ByteArray,
 * parameterless getters and log messages, getters that return a found flag with a value, and
 * cache-hit tests over one to three keys.
 */
namespace NorleRo.Classes;

public delegate PageDataInfo PageDataExtractor(ByteArray Data);

public delegate TValue Getter<TValue>();

public delegate string LogEvent();

public delegate System.ValueTuple<bool, TValue> PredicateGetter<TValue>();

public delegate System.ValueTuple<bool,TValue> PredicateGetter<TKey,TValue>(TKey key);

public delegate bool CacheHitPredicate<TKey1>(TKey1 key1);
public delegate bool CacheHitPredicate<TKey1, Tkey2>(TKey1 key1, Tkey2 key2);
public delegate bool CacheHitPredicate<TKey1, Tkey2, TKey3>(TKey1 key1, Tkey2 key2, TKey3 key3);
