/*
 * Keeps an int-keyed dictionary that reads as empty while UpdateSource rebuilds it. Extensions
 * feed it from ID-bearing values or pairs, map selections to values, and build TextProviders that
 * turn an ID into display text. Each UpdateSource builds a new dictionary with AsDictionary and
 * replaces the old one, setting IsUpdating around the build so that TryGet, MapSelection and the
 * first Provide report a miss meanwhile.
 */
using System.Collections.Generic;
using System.Linq;
using DevUI.GUI_Elements;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

namespace DevUI.Classes;
public static class LockingLookupExtensions
{
    /// <summary>
    /// Pairs each value with its own ID and goes through the tuple overload.
    /// </summary>
    public static void UpdateSource<TValue>(this LockingLookup<TValue> self, IEnumerable<TValue> values)
        where TValue : IHasID
        => self.UpdateSource(values.Select(v => (v.ID, v)));

    /// <summary>
    /// Keys each value by the ID it is paired with.
    /// </summary>
    public static void UpdateSource<TValue>(this LockingLookup<TValue> self, IEnumerable<IDValue<TValue>> values)
        => self.UpdateSource(values.Select(v => (v.ID, v.Value)));

    public static bool TryGet<TValue>(this LockingLookup<TValue> self, IHasID id, out TValue value)
        => self.TryGet(id.ID, out value);

    /// <summary>
    /// While updating, the whole result is empty. Otherwise IDs the lookup lacks yield default,
    /// which is what SelectNotNull receives for that ID.
    /// </summary>
    public static List<TValue> MapSelection<TValue>(this LockingLookup<TValue> self, Selection selection)
    {
        if (self.IsUpdating)
            return [];
        else
            return selection
                .SelectNotNull(i => self.TryGet(i, out var value) ? value : default)
                .ToList();
    }
}


public class LockingLookup<TValue> : ILocking, IHasValue<IReadOnlyDictionary<int, TValue>>
{
    public IReadOnlyDictionary<int, TValue> Value => IsUpdating ? empty : source;
    public bool IsUpdating { get; private set; }

    private readonly Dictionary<int, TValue> empty = [];
    private Dictionary<int, TValue> source = [];

    public bool TryGet(int key, out TValue value)
    {
        // value is default whenever false is returned, including during an update.
        value = default;
        if (IsUpdating)
            return false;
        return Value.TryGetValue(key, out value);
    }

    public void UpdateSource<TKeyedValue>(IEnumerable<TKeyedValue> values)
        where TKeyedValue : TValue, IHasID
    {
        IsUpdating = true;
        source = values.AsDictionary(
            f => f.ID,
            f => (TValue)f
        );
        IsUpdating = false;
    }

    public void UpdateSource(IEnumerable<IEntry<TValue>> values)
    {
        IsUpdating = true;
        source = values.AsDictionary(
            f => f.ID,
            f => f.Value);
        IsUpdating = false;
    }

    public void UpdateSource(IEnumerable<(int, TValue)> values)
    {
        IsUpdating = true;
        source = values.AsDictionary(
            f => f.Item1,
            f => f.Item2);
        IsUpdating = false;
    }
}


public static class ContentProviderDelegateExtensions
{
    /// <summary>
    /// IsUpdating is checked at call time, not when the provider is built, so the same provider
    /// gives text again once an update ends.
    /// </summary>
    public static TextProvider<int> Provide<TValue>(
        this LockingLookup<TValue> self,
        TextProvider<TValue> onHit)
        where TValue : IHasID
        => new(id => self.IsUpdating
        ? ""
        : self.Value.TryGetValue(id, out var value)
        ? onHit(value)
        : "");

    /// <summary>
    /// For any ID-keyed lookup (such as the transmitters per drop-off): rows whose ID the lookup
    /// does not hold show onMiss.
    /// </summary>
    public static TextProvider<int> Provide<TValue>(
        this IHasValue<IReadOnlyDictionary<int, TValue>> self,
        TextProvider<TValue> onHit,
        string onMiss = "")
        => new(id => self.Value.TryGetValue(id, out var value)
        ? onHit(value)
        : onMiss);

    /// <summary>
    /// The delegate is called on every lookup, so the provider follows whatever dictionary the
    /// delegate returns at that moment.
    /// </summary>
    public static TextProvider<int> Provide<TValue>(
        this LookupDelegate<TValue> self,
        TextProvider<TValue> onHit)
        where TValue : IHasID
        => new(id => self().TryGetValue(id, out var value)
        ? onHit(value)
        : "");
}
