/*
 * Extension methods over IDictionary and Dictionary for building, querying, rewriting and pruning
 * maps. Most writers go through AddOrUpdate, which overwrites an existing key instead of throwing.
 * Because of that, building from tuples, UpdateAll, Merge and ReturnOrSet all let a later value
 * for a key replace an earlier one. The Return family reads with a fallback, and its Getter and
 * Func overloads also store the value they create. A tuple of two dictionaries can be queried as
 * one, with the first checked before the second.
 */
using NorleRo.Classes;
using NorleRo.Formatters;
using NorleRo.SystemClasses;
using NorleRo.Types;

namespace NorleRo.Extensions;
using NorleRo.Linq;

public static class DictionaryExt
{
    /// <summary>
    /// Duplicate keys do not throw: the later tuple wins, so [(1,a),(1,b)] yields {1:b}.
    /// </summary>
    public static Dictionary<TKey, TValue> AsDictionaryFromTuple<TKey, TValue>(this IEnumerable<(TKey, TValue)> self)
    {
        var result = new Dictionary<TKey, TValue>();

        foreach (var item in self)
        {
            result.AddOrUpdate(item.Item1, item.Item2);
        }

        return result;
    }

    #region PairDictioaryConext
    public static bool TryRemove<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key )
    {
        if(!self.ContainsKey( key ) )
            return false;

        return self.Remove( key );

    }

    public static bool ContainsKey<TKey, TValue>(this (IDictionary<TKey, TValue>, IDictionary<TKey, TValue>) self, TKey key)
    {
        return self.Item1.ContainsKey(key) || self.Item2.ContainsKey(key);
    }

    /// <summary>
    /// The first dictionary is searched first, so when both hold the key its value wins; on a miss,
    /// value holds whatever the second lookup left.
    /// </summary>
    public static bool TryFindValue<TKey, TValue>(this (IDictionary<TKey, TValue>, IDictionary<TKey, TValue>) self, TKey key, out TValue value)
    {
        if (self.Item1.TryGetValue(key, out value))
            return true;

        if (self.Item2.TryGetValue(key, out value))
            return true;

        return false;
    }
    #endregion


    /// <summary>
    /// Wraps the same instance without copying, so later changes to self show through the returned
    /// view.
    /// </summary>
    public static IReadOnlyDictionary<TKey, TValue> AsReadOnly<TKey, TValue>(this IDictionary<TKey, TValue> self)
    {
        return new ReadOnlyDictionary<TKey,TValue>( self );
    }



    public static void TryInvoke<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key, Action<TValue> onhit)
    {
        if(self.TryGetValue(key, out var value ) )
            onhit.Invoke( value );
    }

    /// <summary>
    /// Matches keys by their ID rather than by key equality, so a different key object carrying the
    /// same ID still triggers onhit.
    /// </summary>
    public static void TryInvokeID<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key, Action<TValue> onhit) where TKey: Interfaces.IHasID
    {
        if (self.TryGet( i => i.Key.ID == key.ID, out var value ) )
            onhit.Invoke( value.Value );
    }

    /// <summary>
    /// Each value is read back through the indexer for its key.
    /// </summary>
    public static IEnumerable<KeyValuePair<TKey, TValue>> KeyValues<TKey, TValue>(this IDictionary<TKey, TValue> self)
    {
        return self.Keys.Select( key => KeyValuePair.Create( key, self[ key ] ) );
    }

    /// <summary>
    /// With no onNotPresent a missing key is skipped. With one, the Getter overload of Return
    /// builds the value, stores it in self and passes it to doOnValue.
    /// </summary>
    public static void Do<Tkey, TValue>( this IDictionary<Tkey, TValue> self, Tkey key, Action<TValue> doOnValue,Getter<TValue>? onNotPresent = null)
    {
        if( (onNotPresent == null) && !self.ContainsKey(key) )
            return;

        doOnValue.Invoke( self.Return( key, onNotPresent ) );
    }

    public static TValue ReturnOrThrow<Tkey, TValue>(this IDictionary<Tkey, TValue> self, Tkey key)
    {
        if( self.ContainsKey( key ) == true )
            return self[ key ];

        throw new Exception( $"{key} not present in dictionary {self.GetType().FriendlyName()}" );
    }

    public static TValue Return<Tkey, TValue>(this IDictionary<Tkey, TValue> self, Tkey key, TValue defaultIfNone)
    {
        if( self.ContainsKey( key ) == true )
            return self[ key ];

        return defaultIfNone;
    }

    /// <summary>
    /// cast runs only on a hit; defaultIfNone is returned as given.
    /// </summary>
    public static TCast Return<Tkey, TValue, TCast>(this IDictionary<Tkey, TValue> self, Tkey key, Func<TValue, TCast> cast, TCast defaultIfNone)
    {
        if( self.ContainsKey( key ) == true )
            return  cast.Invoke( self[ key ] );

        return defaultIfNone;
    }

    /// <summary>
    /// Unlike the default-value overload, a missing key gets the constructed value added to self,
    /// so the next call returns that same stored value.
    /// </summary>
    public static TValue Return<Tkey, TValue>(this IDictionary<Tkey, TValue> self, Tkey key, Getter<TValue> ValueConstructor)
    {
        if(self.ContainsKey(key) == false)
            self.Add(key, ValueConstructor.Invoke());

        return self[key];
    }

    /// <summary>
    /// Same as the Getter overload, but the constructor receives the missing key.
    /// </summary>
    public static TValue Return<Tkey, TValue>(this IDictionary<Tkey,TValue> self, Tkey key, Func<Tkey,TValue> ValueConstructor)
    {
        if( self.ContainsKey( key ) == false )
            self.Add( key, ValueConstructor.Invoke(key) );

        return self[ key ];
    }

    public static Dictionary<Tkey, TResult> Cast<Tkey, TResult, TSource>(this IDictionary<Tkey,TSource> self, Cast<TSource, TResult>transform)
    {
        return self.KeyValues().ToDictionary( kv => kv.Key, kv => transform.Invoke( kv.Value ) );
    }

    public static void UpdateAll<Tkey, TValue>(this IDictionary<Tkey, TValue> self, Func<Tkey,TValue,TValue> change)
    {
        foreach (var (key, value) in self)
        {
            self.AddOrUpdate( key, change.Invoke( key, value ));
        }
    }

    /// <summary>
    /// Neither input is changed, and other is copied after self, so its values win on shared keys:
    /// {a:1} merged with {a:2,b:3} gives {a:2,b:3}.
    /// </summary>
    public static Dictionary<Tkey, TValue> Merge<Tkey, TValue>(this Dictionary<Tkey, TValue> self, Dictionary<Tkey, TValue> other)
    {
        var mergeDict = new Dictionary<Tkey, TValue>();

        self.ForEach(v => mergeDict.AddOrUpdate(v.Key, v.Value));
        other.ForEach(v => mergeDict.AddOrUpdate(v.Key, v.Value));

        return mergeDict;
    }

    public static TValue ReturnOrSet<Tkey, TValue>(this IDictionary<Tkey, TValue> self, Tkey key, Func<TValue> defaultValue)
    {
        if( self.TryGetValue(key, out var value ) )
        {
            return value;
        }
        else
        {
            self.AddOrUpdate( key, defaultValue.Invoke() );

            return self[ key ];
        }
    }

    /// <summary>
    /// Overwrites an existing key instead of throwing. Any exception from the lookup, setter or Add
    /// is caught and discarded, so the caller gets no signal.
    /// </summary>
    public static void AddOrUpdate<Tkey, TValue>(this IDictionary<Tkey, TValue> self, Tkey key, TValue value)
    {
        try
        {
            if (self.ContainsKey(key))
            {
                self[key] = value;
            }
            else
            {
                self.Add(key, value);
            }
        }
        catch {}
    }

    public static void RemoveIfAvailable<Tkey, TValue>(this Dictionary<Tkey, TValue> self, Tkey key)
    {
        if(self.ContainsKey(key))
            self.Remove(key);
    }

    public static void RemoveWhere<Tkey, TValue>(this IDictionary<Tkey, TValue> self, Predicate<TValue> predicate)
    {
        foreach (var item in self.Where(keyVal => predicate.Invoke(keyVal.Value)))
        {
            self.TryRemove(item.Key);
        }
    }

    public static void TryRemove<Tkey, TValue>(this Dictionary<Tkey, TValue> self, Tkey key)
    {
        if (self.ContainsKey(key))
        {
            self.Remove(key);
        }
    }

    /// <summary>
    /// Reports whether the key was present. value is read before the removal and is the type
    /// default when the key was absent.
    /// </summary>
    public static bool Pop<Tkey, TValue>(this Dictionary<Tkey, TValue> self, Tkey key, out TValue value)
    {
        var result = self.TryGetValue( key, out value );
        self.RemoveIfAvailable( key );

        return result;
    }

    public static TValue? GetValueOrDefault<Tkey, TValue>(this Dictionary<Tkey, TValue> self, Tkey key)
    {
        if(self.ContainsKey(key))
            return self[ key ];

        return default;
    }
}
