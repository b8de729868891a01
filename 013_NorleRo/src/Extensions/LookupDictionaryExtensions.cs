/*
 * Lets int-keyed dictionaries be used with IHasID objects by using each object's ID as the key.
 * Writes and removals go through AddOrUpdate and the bool-returning TryRemove in DictionaryExt.
 * The selection helpers filter entries on whether the Selection includes their int key.
 */
using NorleRo.Interfaces;

namespace NorleRo.Extensions;

public static class LookupDictionaryExtensions
{
    public static bool TryGetValue<TValue>(this IReadOnlyDictionary<int, TValue> self, IHasID key, out TValue value)
       => self.TryGetValue(key.ID, out value);

    public static void AddOrReplace<TValue>(this IDictionary<int, TValue> self, IHasID key, TValue value)
        => self.AddOrUpdate(key.ID, value);

    /// <summary>
    /// Returns false when no entry has that ID.
    /// </summary>
    public static bool Remove<TValue>(this IDictionary<int, TValue> self, IHasID key)
        => self.TryRemove(key.ID);

    public static IEnumerable<KeyValuePair<int, TValue>> ApplySelection<TValue>(this IDictionary<int, TValue> self, Selection selection)
    {
        return self.Where(kv => selection.Includes(kv.Key));
    }

    /// <summary>
    /// Yields values in the dictionary's enumeration order, filtered by ApplySelection.
    /// </summary>
    public static IEnumerable<TValue> SelectValues<TValue>(this IDictionary<int, TValue> self, Selection selection)
    {
        return self.ApplySelection(selection).Select(kv => kv.Value);
    }
}
