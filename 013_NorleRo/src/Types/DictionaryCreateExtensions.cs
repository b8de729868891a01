/*
 * Extension methods that build dictionaries from sequences, most of them keyed by IHasID.ID. Every
 * overload ends in one of two loops that insert with TryAdd, so when items share a key the first
 * one is kept and later ones are dropped without error.
 */
using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace NorleRo.Types;
public static class DictionaryCreateExtensions
{
    public static Dictionary<int,TType> AsLookup<TType>(this IEnumerable<TType> self) where TType: IHasID
        => self.AsDictionary(e=>e.ID,e=>e);
    public static Dictionary<int,TValue> AsValueLookup<TValue>(this IEnumerable<IEntry<TValue>> self) 
        => self.AsDictionary(e=>e.ID,e=>e.Value);

    /// <summary>
    /// A dictionary enumerates as key and value pairs, so this keeps each existing key and converts
    /// its value through cast.
    /// </summary>
    public static Dictionary<int, TNew> AsDictionary<TValue, TNew>(this IDictionary<int,TValue> self, Cast<TValue, TNew> cast) where TValue : NorleRo.Interfaces.IHasID
    => AsDictionary(self,k=>k.Key, k=>cast(k.Value));


    

    public static Dictionary<int, TValue> AsDictionary<TValue>(this IEnumerable<TValue> self)
        where TValue : NorleRo.Interfaces.IHasID
        => AsDictionary(self, i => i.ID, i => i);
    /// <summary>
    /// This loop does not skip null keys; a null key reaches Dictionary.TryAdd, which throws
    /// ArgumentNullException.
    /// </summary>
    public static Dictionary<TKey, TValue> AsDictionary<TKey,TValue>(this IEnumerable<TValue> self, 
        Func<TValue, TKey?> keySelector)
    {
        var dic = new Dictionary<TKey, TValue>();
        foreach (var item in self)
            dic.TryAdd(keySelector(item), item);
        return dic;
    }
    public static Dictionary<int, TNew?> AsValueDictionary<TValue,TNew>(this IEnumerable<TValue> self)
    where TValue:IHasID, IHasValue<TNew>
    => AsDictionary(self, i => i.ID, i => i.Value);

    /// <summary>
    /// Both selectors run for every item, even when the key turns out null and the item is skipped.
    /// Example: items with IDs 3, 3, 5 give keys 3 and 5, and key 3 holds the first item's value.
    /// </summary>
    public static Dictionary<TKey, TSubvalue> AsDictionary<TKey,TValue, TSubvalue>(this IEnumerable<TValue> self, 
        Func<TValue,TKey?> keySelector, 
        Func<TValue, TSubvalue> valueSelector)
    {

        var dic = new Dictionary<TKey, TSubvalue>();
        foreach(var item in self)
        {
            var key = keySelector(item);
            var value = valueSelector(item);
            if (key != null)
                dic.TryAdd(key, value);
        }
        return dic;
    }

}
