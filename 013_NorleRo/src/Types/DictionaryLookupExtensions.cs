/*
 * Selects the values of an int-keyed dictionary whose keys appear in a Selection, read as a
 * sequence of ints.
 */
namespace NorleRo.Types;

using NorleRo.Interfaces;

public static class DictionaryLookupExtensions
{
    /// <summary>
    /// Keys missing from the dictionary are skipped instead of throwing; output follows the
    /// selection order, repeats duplicate keys, and is evaluated lazily.
    /// </summary>
    public static IEnumerable<TValue> GetSelection<TValue>(this IDictionary<int,TValue> self, Selection selection ) => from key in ((IEnumerable<int>)selection)
                                                                                                                        where self.ContainsKey(key)
                                                                                                                        select self[key];


}
