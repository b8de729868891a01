using System.Linq;
using NorleRo.Reflexion;
using NorleRo.SystemClasses;

namespace NorleRo.Linq;

/// <summary>
/// Extension helpers over IEnumerable; most are lazy and may enumerate the source more than once,
/// so sources should be re-enumerable.
/// </summary>
public static class LinqExtensions
{
    public static IEnumerable<TTarget> Concat<TTarget>(this IEnumerable<TTarget> self, TTarget single) => self.Concat(new[] {single});
    public static List<TTarget> SortedList<TTarget>(this IEnumerable<TTarget> self) where TTarget : IComparable => self.SortedList((a, b) => a.CompareTo(b));

    /// <summary>
    /// Copies the source into a new list before sorting, so the source itself is never reordered.
    /// List.Sort is not stable, so equal elements may change order.
    /// </summary>
    public static List<TTarget> SortedList<TTarget>(this IEnumerable<TTarget> self, Comparison<TTarget> comparer)
    {
        var list = self.ToList();
        list.Sort(comparer);
        return list;
    }

    /// <summary>
    /// Coutns all the occurences of specific elements
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <param name="self"></param>
    /// <returns></returns>
    public static Dictionary<TKey, int> CountOccurences<TKey>(this IEnumerable<TKey> self) => self.GroupBy(k => k).ToDictionary(k => k.Key, k => k.Count());


    /// <summary>
    /// Enumerates the source twice and calls the selector twice per element. Max throws on an empty
    /// source; ties return the first element with the maximum value.
    /// </summary>
    public static TType SelectMax<TType>(this IEnumerable<TType> self, Func<TType, long> selector)
    {
        var max = self.Select(selector).Max();
        return self.Where(v => selector(v) == max).FirstOrDefault();
    }

    public static TType SelectMax<TType>(this IEnumerable<TType> self, Func<TType, DateTime> selector)
    {
        var max = self.Select(selector).Max();
        return self.Where(v => selector(v) == max).FirstOrDefault();
    }

    public static TType SelectMax<TType>(this IEnumerable<TType> self, Func<TType, int> selector)
    {
        var max = self.Select(selector).Max();
        return self.Where(v => selector(v) == max).FirstOrDefault();
    }
    /// <summary>
    /// Selects the element of collection that occures the highest amount of time
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    /// <param name="self"></param>
    /// <returns></returns>
    public static (TType, int) SelectMaxOrDefault<TType>(this IEnumerable<TType> self)
    {
        // Lazy query; Any and the later selection each regroup the source.
        var counts = self.GroupBy(i => i).Select(i => (i.Key, i.Count()));
        if (!counts.Any())
        {
            return (default(TType), 0);
        }
        // Picks the group with the highest count; on a tie the last such group wins because the
        // inner overload compares with >=.
        var result = counts.SelectMaxOrDefault(p => p.Item2);
        return (result.Item1.Item1, result.Item2);
    }


    /// <summary>
    /// Selects the element within the collection that has the highest value given by the passed valueFunction
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    /// <param name="self"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static (TType, int) SelectMaxOrDefault<TType>(this IEnumerable<TType> self, Func<TType, int> value)
    {
        var values = self.Select(p => (p, value(p)));
        TType maxType = default;
        int maxValue = 0;
        bool found = false;
        foreach (var (item, amount) in values)
        {
            if (!found || amount >= maxValue)
            {
                (maxType, maxValue, found) = (item, amount, true);
            }
        }
        return (maxType, maxValue);
    }

    /// <summary>
    /// Elements whose ID is absent from the lookup are dropped rather than throwing. Each kept
    /// element costs two dictionary lookups.
    /// </summary>
    public static IEnumerable<TTarget> SelectFromLookup<TTarget, TLookup, TSource>(this IEnumerable<TSource> self, IDictionary<int, TLookup> lookup, Func<TSource, TLookup, TTarget> transform) where TSource : Interfaces.IHasID
        => self.Where(v => lookup.ContainsKey(v.ID)).Select((source) => transform(source, lookup[source.ID]));


    /// <summary>
    /// takes all elements possible up to passed amount
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    /// <param name="self"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static IEnumerable<TType> TakeMax<TType>(this IEnumerable<TType> self, int count) => self.Count() < count ? self : self.Take(count);


    /// <summary>
    /// matchable same as IntersectBy
    /// </summary>
    /// <typeparam name="TMaster"></typeparam>
    /// <typeparam name="TOther"></typeparam>
    /// <typeparam name="TKey"></typeparam>
    /// <param name="self"></param>
    /// <param name="other"></param>
    /// <param name="KeySelectorMaster"></param>
    /// <param name="KeySelectorOther"></param>
    public static IEnumerable<TMaster> Intersect<TMaster, TOther, TKey>(this IEnumerable<TMaster> self, IEnumerable<TOther> other, Func<TMaster, TKey> KeySelectorMaster, Func<TOther, TKey> KeySelectorOther)
    {
        var masterKeyValues = self.Select(item => KeySelectorMaster(item));
        var otherKeyValues = other.Select(item => KeySelectorOther(item));
        var intersect = masterKeyValues.Intersect(otherKeyValues).AsHashSet();
        // The hash set is built once; the returned query re-enumerates self and calls the master
        // key selector again per item.
        return self.Where(item => intersect.Contains(KeySelectorMaster(item)));
    }

    /// <summary>
    /// matchable same as IntersectBy
    /// </summary>
    /// <typeparam name="TMaster"></typeparam>
    /// <typeparam name="TKey"></typeparam>
    /// <param name="self"></param>
    /// <param name="KeySelectorMaster"></param>
    /// <param name="other"></param>
    public static IEnumerable<TMaster> Intersect<TMaster, TKey>(this IEnumerable<TMaster> self, Func<TMaster, TKey> KeySelectorMaster, IEnumerable<TKey> other)
    {
        // Master keys are materialized, but self is still enumerated again by the returned query.
        var masterKeyValues = self.Select(item => KeySelectorMaster(item)).ToList();
        var intersect = masterKeyValues.Intersect(other).AsHashSet();
        return self.Where(item => intersect.Contains(KeySelectorMaster(item)));
    }
    
    /// <summary>
    /// Flattens an IEnumerable that contains IEnumerables
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    /// <param name="self"></param>
    /// <returns></returns>
    public static IEnumerable<TType> Flatten<TType>(this IEnumerable<IEnumerable<TType>> self)
    {
        if (self.Empty())
        {
            return new List<TType>();
        }
        var all = self.First();
        self.Skip(1).ForEach(item =>
        {
            all = all.Concat(item);
        });
        return all;
    }

    /// <summary>
    /// Determines wether an enumerables contains a specific type with specific criteria
    /// </summary>
    /// <typeparam name="TItem"></typeparam>
    /// <param name="self"></param>
    /// <param name="item"></param>
    /// <param name="comparer"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    public static bool Contains<TItem>(this IEnumerable<TItem> self, TItem item, IEqualityComparer<TItem> comparer, out TItem result)
    {
        // A found element equal to null counts as not found, and no match returns false.
        var matches = self.Where(enumItem => comparer.Equals(enumItem, item)).Take(1).ToList();
        result = matches.FirstOrDefault();
        return matches.Count > 0 && result != null;
    }

    public static IEnumerable<(TFirst, TSecond)> ZipValue<TFirst, TSecond>(this IEnumerable<TFirst> self, TSecond value) => self.Select(item => (item, value));

    /// <summary>
    /// Determines wether an enumerables contains a specific type with specific criteria
    /// </summary>
    /// <typeparam name="TItem"></typeparam>
    /// <param name="self"></param>
    /// <param name="predicate"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool Contains<TItem>(this IEnumerable<TItem> self, Predicate<TItem> predicate, out TItem value)
    {
        // Whether a found default value counts as a hit depends on NotNullOrDefault.
        value = self.Get(predicate);
        return value.NotNullOrDefault();
    }

    /// <summary>
    /// Returns false when no element is of the type, or when the first match is null.
    /// </summary>
    public static bool TryGetType<TTarget>(this IEnumerable<object> self, out TTarget target) => (target = self.SelectType<TTarget>().FirstOrDefault()) != null && self.SelectType<TTarget>().Any();

    public static IEnumerable<TTarget> SelectType<TTarget>(this IEnumerable<object> self) => self.Where(source => source is TTarget || source.HasBaseType<TTarget>()).Select(source => (TTarget)source);
    public static IEnumerable<TInterface> SelectInterface<TInterface>(this IEnumerable<object> self) => self.Where(source => source.GetType().Implements<TInterface>()).Select(source => (TInterface)source);
    public static bool ContainsID<TSource, TType>(this IEnumerable<TSource> self, TType check, out TSource match) where TSource : Interfaces.IHasID where TType : Interfaces.IHasID => self.Contains(source => source.ID == check.ID, out match);
    /// <summary>
    /// Lazy: indices are source positions and are counted afresh on each enumeration.
    /// </summary>
    public static IEnumerable<(int index, TSource value)> SearchWithIndex<TSource>(this IEnumerable<TSource> self, Predicate<TSource> find)
    {
        return self.Select((value, index) =>
        {
            // -1 marks a non-match and is filtered out right after, so only matching positions are
            // returned.
            return (find(value) ? index : -1, value);
        }).Where(i => i.Item1 != -1);
    }

    public static bool ContainsValue<TSource, TValueType>(this IEnumerable<TSource> self, TValueType value) where TSource : Interfaces.IHasValue<TValueType> => self.Contains(source => source.Value.Equals(value));

    public static bool ContainsValue<TSource, TValueType>(this IEnumerable<TSource> self, TValueType value, out TSource result) where TSource : Interfaces.IHasValue<TValueType>
    {
        // Element values must be non-null; a null Value throws on Equals.
        var found = self.Where(f => f.Value.Equals(value));
        if (found.Any())
        {
            result = found.First();
            return true;
        }
        result = default(TSource);
        return false;
    }
    
    /// <summary>
    /// Same as Any, but negated
    /// </summary>
    /// <typeparam name="TItem"></typeparam>
    /// <param name="self"></param>
    /// <param name="predicate"></param>
    public static bool ContainsNot<TItem>(this IEnumerable<TItem> self, Predicate<TItem> predicate) => !self.Any(item => predicate(item));

    /// <summary>
    /// er... says the name already what it does: it checks wether the collection does not contain a specific item by euqality
    /// </summary>
    /// <typeparam name="TItem"></typeparam>
    /// <param name="self"></param>
    /// <param name="item"></param>
    /// <returns></returns>
    public static bool ContainsNot<TItem>(this IEnumerable<TItem> self, TItem item) => !self.Any(i => item.Equals(i));

    /// <summary>
    /// Finds an element via the passed selector and applies the action to it
    /// </summary>
    /// <typeparam name="TItem"></typeparam>
    /// <param name="elementFinder"></param>
    /// <param name="editAction"></param>
    public static void EditElement<TItem>(this IList<TItem> self, Predicate<TItem> elementFinder, Func<TItem, TItem> editAction)
    {
        var matches = self.Where(e => elementFinder(e)).Take(1).ToList();
        if (matches.Count > 0 && matches[0] is TItem itm)
        {
            var idx = self.IndexOf(itm);
            self[idx] = editAction(itm);
        }
    }

    /// <summary>
    /// The Empty check does not change the result, because Any on an empty sequence is already
    /// false.
    /// </summary>
    public static bool ContainsKey<TVal, TKey>(this IEnumerable<TVal> self, TKey check) where TVal : IEquatable<TKey> => self.Empty() ? false : self.Any(val => val.Equals(check));
    public static bool ContainsKey<TVal, TKey>(this IEnumerable<TVal> self, TKey check, out TVal value) where TVal : IEquatable<TKey>
    {
        var matches = self.Where(val => val.Equals(check)).Take(1).ToList();
        value = matches.FirstOrDefault();
        // Returns true only when a matching element was found.
        return matches.Count > 0;
    }

    public static IEnumerable<TType> ConcatSingles<TType>(this IEnumerable<TType> self, params TType[] values) => self.Concat(values);
    
    public static bool ContainsKey<TVal, TKey>(this IEnumerable<TVal> self, TKey check, Func<TVal, TKey> keySelector) where TKey : IEquatable<TKey> => self.Empty() ? false : self.Any(val => keySelector(val).Equals(check));

    /// <summary>
    /// Checks wether an enumerable contains a specific element at a specific index
    /// </summary>
    /// <typeparam name="Type"></typeparam>
    /// <param name="which"></param>
    /// <param name="item"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static bool ContainsIndex<Type>(this IEnumerable<Type> self, Type t, out int index)
    {
        index = 0;
        foreach (var item in self)
        {
            if (item.Equals(t))
            {
                return true;
            }
            index++;
        }
        index = -1;
        return false;
    }

    /// <summary>
    /// Exact runtime type only; derived types do not match, unlike the generic overloads.
    /// </summary>
    public static bool ContainsType(this IEnumerable<object> self, Type t) => self.Any(f => f.GetType() == t);

    public static bool ContainsType<TType>(this IEnumerable<object> self) => self.ContainsType<TType>(out _);

    public static bool ContainsType<TType>(this IEnumerable<object> self, out TType firstFound)
    {
        firstFound = default;
        foreach (var item in self)
        {
            var type = item.GetType();
            // Matches by base type or interface; whether an element of exactly TType matches
            // depends on HasBaseType.
            if (type.HasBaseType<TType>() || type.Implements<TType>())
            {
                firstFound = (TType)item;
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Gets element of collection with passed index or null if index not in collection
    /// </summary>
    /// <typeparam name="TItem"></typeparam>
    /// <param name="self"></param>
    /// <param name="item"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static TItem GetIndex<TItem>(this IEnumerable<TItem> self, int index)
    {
        var counter = 0;
        foreach (var item in self)
        {
            if(index == counter) { return item; }
            counter++;
        }
        return (default);
    }

    /// <summary>
    /// Tries to transform each element of a collection. Skips failed cast and logs the passed exception if cast fails
    /// </summary>
    /// <typeparam name="TSource"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    /// <param name="self"></param>
    /// <param name="result"></param>
    public static IEnumerable<TResult> TryTransform<TSource, TResult>(this IEnumerable<TSource> self, Func<TSource, TResult> CastFunction, Action<TSource, Exception> ExceptionHandler)
        => self.Select(element =>
        {
            try
            {
                return (true, CastFunction(element));
            }
            catch (Exception ex)
            {
                ExceptionHandler(element, ex);
                return (false, default(TResult));
            }
        }).Where(element => element.Item1 && element.Item2 != null).Select(element => element.Item2);

    /// <summary>
    /// Exceptions are swallowed silently.
    /// </summary>
    public static IEnumerable<TResult> TryTransform<TSource, TResult>(this IEnumerable<TSource> self, Func<TSource, TResult> CastFunction) => self.TryTransform(CastFunction, (elem, ex) => { });

    public static IEnumerable<TType> Sandwich<TType>(this IEnumerable<TType> self, TType firstElement, TType lastElement)
    {
        // Materializes the whole source immediately.
        var list = new List<TType>() { firstElement, };
        list.AddRange(self);
        list.Add(lastElement);
        return list;
    }

    /// <summary>
    /// A last element that is null reads as missing; an empty source returns false.
    /// </summary>
    public static bool TryGetLast<TType>(this IEnumerable<TType> self, out TType last) => (last = self.LastOrDefault()) != null && self.Any();
}
