/*
 * Optional containers: Optional<T> stores a value with a presence flag, ConsumableValue clears its
 * flag on the first read, UniqueOptional tags each assignment with an ID, and OptionalDictionary
 * maps keys to Optional entries. IOptionalExtensions builds queries, fallbacks and callbacks on
 * top of HasValue and Value. In Optional<T>, assigning null empties it, while Clear resets only
 * the flag and leaves the old value stored.
 */
using System.Diagnostics;
using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace NorleRo.Generics;

public abstract class Optional : IOptional
{
    /// <summary>
    /// Allows writing if (opt) to test presence; a null Optional reference throws here because
    /// HasValue is read from it.
    /// </summary>
    public static implicit operator bool(Optional value)
    {
        return value.HasValue;
    }

    public static IOptional<T> Set<T>(T Value) => new Optional<T>(Value);
    public static IOptional<T> ConsumableSet<T>(T Value) => new ConsumableValue<T>(Value);

    public virtual bool HasValue { get; protected set; } 

    protected Optional() { }
}

/// <summary>
/// On value get consumes and resets the value
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="value"></param>
public class ConsumableValue<T>(T value) : IOptional<T>
{
    private T value = value;

    /// <summary>
    /// Starts true whatever the constructor received, even null.
    /// </summary>
    private bool hasValue = true;

    public T Value
    {
        get
        {
            // Only the flag is reset, so later reads still return the same value while HasValue is
            // false.
            T temp = value;
            hasValue = false;
            return temp;
        }
    }

    public bool HasValue => hasValue;
}

public interface IOptional
{
    bool HasValue { get; }

    /// <summary>
    /// True when at least one argument holds a value; no arguments gives false.
    /// </summary>
    public static bool Any(params IOptional[] optionals) => optionals.Any(o => o.HasValue);

    public static IOptional<TValue> Set<TValue>(TValue value) => new Optional<TValue>() { Value = value };

    public static IOptional<TValue> Empty<TValue>() => new Optional<TValue>();
}

public static class IOptionalExtensions
{
    public static bool ValueIs<TValue>(this IOptional<TValue> self, Predicate<TValue> predicate)
    {
        return self.HasValue && predicate(self.Value);
    }

    public static bool HasValue<TValue>(this IOptional<TValue> self, TValue value)
    {
        if (self.HasValue)
            return self.Value.Equals(value);
        return false;
    }

    public static IOptional<TValue> Create<TValue>(this IOptional<TValue> self, TValue? value)
    {
        // The type pattern fails on null, so a null argument produces an empty optional.
        if (value is TValue val)
            return Optional.Set(val);

        return Optional<TValue>.Empty;
    }

    public static bool ConsumeValue<TValue>(this Optional<TValue> self, out TValue value)
    {
        // The out value is read before the reset. Assigning default drops the held value and
        // Clear resets the flag, so value types are emptied too.
        var res = self.HasValue(out value);
        self.Value = default;
        self.Clear();

        return res;
    }
    public static IEnumerable<TOptional> SelectValids<TOptional>(this IEnumerable<TOptional> self) where TOptional : IOptional
    {
        return self.Where(o => o.HasValue);
    }

    public static bool HasValue<TValue>(this IOptional<TValue> self, out TValue value)
    {
        // Value is read before the flag is checked, so the out value is filled even when empty,
        // with default or whatever was stored before a Clear.
        value = self.Value;
        return self.HasValue;
    }

    public static void OnValue<TValue>(this IOptional<TValue> self, Predicate<TValue> query, Action<TValue> queryTrue)
    {
        if (self.OnValue(query))
            queryTrue(self.Value!);
    }

    public static bool OnValue<TValue>(this IOptional<TValue> self, Predicate<TValue> query)
    {
        // An empty optional counts as passing; only a present value that fails the predicate
        // returns false.
        return !self.HasValue || query(self.Value);
    }

    public static void OnValue<TValue>(this IOptional<TValue> self, Action<TValue> onValue)
    {
        if (self.HasValue)
            onValue(self.Value!);
    }

    public static Action OnValueHandler<TValue>(this IOptional<TValue> self, Action<TValue> onValue)
    {
        return () => self.OnValue(onValue);
    }

    public static TValue ValueOr<TValue>(this IOptional<TValue> self, TValue or)
    {
        return self.HasValue ? self.Value : or;
    }

    public static bool AssertIf<TValue>(this IOptional<TValue> self, Predicate<TValue> assertion)
    {
        return self.HasValue && assertion(self.Value);
    }

    public static bool HasNoValue<TValue>(this IOptional<TValue> self, out TValue value)
    {
        return !self.HasValue(out value);
    }
}

public interface IOptional<TValue> : IOptional, IHasValue<TValue> { }


[DebuggerDisplay("{ToString()}")]
public class Optional<T> : Optional, IOptional<T>
{
    private T? _value;

    public static implicit operator Optional<T>(T value) => new() { Value = value };

    public static implicit operator bool(Optional<T> value) => value.HasValue;

    public static implicit operator T?(Optional<T> value) => value.Value;

    public static Optional<T> Empty => new Optional<T>();

    public virtual T? Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
            // The type test is false for null, so assigning null empties the optional, while a
            // value-type default such as 0 counts as present.
            HasValue = value is T;
        }
    }

    public Optional()
    {
        
    }
    public Optional(T Value)
    {
        this.Value = Value;
    }

    public bool ContainsValue(out T? value)
    {
        // Returns the raw field, so after Clear the old value comes back together with false.
        value = _value;
        return HasValue;
    }

    public override string ToString()
    {
        if (!HasValue)
            return "Empty " + typeof(T).Name;
        return Value?.ToString()??"";
    }

    public void Clear()
    {
        // The stored value is not released; only HasValue changes.
        HasValue = false;
    }
}

public class OptionalDictionary<TKey, TValue> : Dictionary<TKey, Optional<TValue>> where TKey : notnull
{
    /// <summary>
    /// An existing key keeps its entry; a new key gets an empty optional.
    /// </summary>
    public void Add(TKey key)
    {
        if (!ContainsKey(key))
            Add(key, Optional<TValue>.Empty);
    }

    public void Add(TKey key, TValue value)
    {
        this.AddOrUpdate(key, value);
    }

    public bool HasValue(TKey key)
    {
        return ContainsKey(key) && this[key].HasValue;
    }

    public IEnumerable<KeyValuePair<TKey, TValue>> ValidEntries()
    {
        // Skips keys whose optional is empty and unwraps the rest into plain key/value pairs.
        return this.KeyValues().Where(kv => kv.Value.HasValue).Select(kv => new KeyValuePair<TKey, TValue>(kv.Key, kv.Value.Value!));
    }
}

/// <summary>
/// Holds a value uniquely identified by its id. Assignment will alway increment the id generate the ID
/// </summary>
/// <typeparam name="TValue"></typeparam>
public class UniqueOptional<TValue> : IOptional<TValue>
{
    /// <summary>
    /// Each instance has its own generator, so IDs are counted per container, not shared between
    /// containers.
    /// </summary>
    IDGenerator valueID = new(512);

    /// <summary>
    /// With each assignment of the value the id will increment, 
    /// Range 1-512, id can overlap
    /// </summary>
    public int ID { get; private set; }

    /// <summary>
    /// Presence depends on null only, so Set(null) still advances ID while HasValue stays false.
    /// </summary>
    public bool HasValue => Value is not null;

    public TValue? Value { get; private set; }

    public void Set(TValue value)
    {
        ID = valueID.Next;
        Value = value;
    }

    public void Clear()
    {
        // ID 0 marks the cleared state.
        ID = 0;
        Value = default;
    }
}
