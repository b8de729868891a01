/*
 * Null-tolerant readers for nullable int and bool, a fraction test for doubles, and a read-only
 * dictionary view.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace NorleRo.SystemClasses;

public static class BaseTypeExtensions
{
    /// <summary>
    /// A null input gives false with value set to 0.
    /// </summary>
    public static bool HasValue(this int? self, out int value)
    {
        value = 0;

        if ( !self.HasValue || !self.HasValue)
            return false;

        value = self.Value;
        return true;
    }

    /// <summary>
    /// Null counts as false.
    /// </summary>
    public static bool Value(this bool? value)
    {
        if(value.HasValue == false)
            return false;

        if(!value.HasValue)
            return false;

        return (bool)value;
    }

    public static bool IsTrue(this bool? value) => value.Value();
    /// <summary>
    /// Because null reads as false, IsFalse(null) is true, so IsFalse is not the negation of IsTrue
    /// for nulls.
    /// </summary>
    public static bool IsFalse(this bool? value) => value.Value() == false;

    /// <summary>
    /// The remainder keeps the sign, so 2.5 and -2.5 both give a nonzero result and return true;
    /// 3.0 returns false.
    /// </summary>
    public static bool HasFractionPart(this double value) => (value % 1) != 0;
}

/// <summary>
/// Forwards every read to the wrapped dictionary without copying it, so later changes to the source
/// are visible through this view.
/// </summary>
public class ReadOnlyDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
{
    protected readonly IDictionary<TKey, TValue> dict;
    public ReadOnlyDictionary(IDictionary<TKey, TValue> dict)
    {
        this.dict = dict;
    }

    public TValue this[TKey key] => dict[ key ];

    public IEnumerable<TKey> Keys => dict.Keys;

    public IEnumerable<TValue> Values => dict.Values;

    public int Count => dict.Count;

    public bool ContainsKey(TKey key) => dict.ContainsKey( key );

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => dict.GetEnumerator();

    public bool TryGetValue(TKey key, [MaybeNullWhen( false )] out TValue value) => dict.TryGetValue( key, out value );

    IEnumerator IEnumerable.GetEnumerator() => dict.GetEnumerator();

}
