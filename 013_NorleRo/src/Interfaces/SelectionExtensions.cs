/*
 * Extension methods that treat a Selection as a set of integer IDs and connect it to sequences of
 * IHasID items. Items are turned into selections by their IDs, and set operations such as
 * intersect, concat, filter and change detection run on those IDs. ApplySelection and Filter then
 * map the results back onto item sequences, keeping or dropping each item by whether its ID is
 * included.
 */
using NorleRo.Classes;
using NorleRo.Generics;
namespace NorleRo.Interfaces;
using NorleRo.Linq;



public record IDObject(int ID) : IHasID {
    public static IDObject Create(int i) => i;

    /// <summary>
    /// Lets a plain int stand wherever an IDObject is needed, and Create relies on this conversion.
    /// </summary>
    public static implicit operator IDObject(int i) => new(i);
}

public static class SelectionExtensions {
    public static void AddToSelection(this IDictionary<int, Selection> self, int key, int value) {
        // Fetches the Selection stored under key through Return, passing a factory for a new
        // Selection, then adds value to it.
        self.Return(key, () => new Selection()).Add(value);
    }

    public static bool Includes<TValue>(this Selection self, TValue value)
        where TValue : IHasID
        => self.Includes(value.ID);

    public static IEnumerable<IHasID> AsIDObjects(this Selection self)
        => self.Select(id => new IDObject(id));

    public static void Changes<TValue>(
        this IEnumerable<TValue> self,
        IEnumerable<TValue> other,
        out IEnumerable<TValue> Added,
        out IEnumerable<TValue> Removed)
        where TValue : IHasID
    {
        // Diffs the two ID sets, then maps the ID results back to items, taking Added from other
        // and Removed from self. Both results are deferred Where queries over the original
        // sequences.
        self.AsSelection().Changes(other.AsSelection(), out var added, out var removed);

        Added = other.ApplySelection(added);
        Removed = self.ApplySelection(removed);
    }

    public static void Changes<TValue>(
        this Selection self,
        IEnumerable<TValue> other,
        out Selection Added,
        out Selection Removed)
        where TValue : IHasID
    {
        // self is rebuilt as a new Selection through the int overload of AsSelection before the
        // diff.
        Changes(((IEnumerable<int>)self).AsSelection(), other.AsSelection(), out Added, out Removed);
    }

    public static void Changes(
        this Selection self,
        Selection other,
        out Selection Added,
        out Selection Removed)
    {
        // Example: self {1,2,3} and other {2,3,4} intersect to {2,3}, so Added is other minus
        // that, {4}, and Removed is self minus it, {1}.
        var intersection = self.IntersectSelections(other);

        Added = other.Filter(intersection);
        Removed = self.Filter(intersection);
    }

    /// <summary>
    /// In an unchecked context, values above int.MaxValue wrap to negative IDs.
    /// </summary>
    public static void Add(this Selection self, uint value) => self.Add((int)value);

    public static void Add(this Selection self, int? maybeValue) {
        if (maybeValue.HasValue) self.Add(maybeValue.Value);
    }

    public static void Add(this Selection self, IHasID item) => self.Add(item.ID);
    public static void Remove(this Selection self, IHasID item) => self.Remove(item.ID);

    public static IEnumerable<T1> ApplySelection<T1, T2>(this IEnumerable<T1> self, IEnumerable<T2> other)
        where T1 : IHasID
        where T2 : IHasID
        => self.ApplySelection(other.AsSelection());

    public static IEnumerable<T1> FilterSelection<T1, T2>(this IEnumerable<T1> self, IEnumerable<T2> other)
        where T1 : IHasID
        where T2 : IHasID
        => self.Filter(other.AsSelection());
    public static bool IsEqualSelection<T1, T2>(this IEnumerable<T1> self, IEnumerable<T2> other)
        where T1 : IHasID
        where T2 : IHasID
        => self.AsSelection().IsEqualSelection(other.AsSelection());

    /// <summary>
    /// True when every ID of second is also in self, because the intersection then equals second.
    /// For example, {1,2,3} contains {2,3} but not {3,4}.
    /// </summary>
    public static bool Contains(this Selection self, Selection second)
        => self.IntersectSelections(second).IsEqualSelection(second);

    public static bool IsEqualSelection(this Selection self, Selection second) {
        // Counts must match first. Each ID of self is then removed from a copy of second, and
        // equality holds only if every ID was found and the copy ends empty, which leaves second
        // untouched.
        if (self.Count != second.Count) {
            return false;
        } else if (self.Count == 0) {
            return second.Count == 0;
        } else {
            var secondCopy = new Selection(second);
            foreach (var i in self) if (secondCopy.Contains(i)) secondCopy.Remove(i);
            else return false;
            return secondCopy.Count == 0;
        }
    }

    public static void Toggle(this Selection self, int element)
    {
        // Removes the element if present and adds it otherwise, so toggling twice restores the
        // original state.
        if (self.Includes(element)) self.Remove(element);
        else self.Add(element);
    }

    public static void Toggle(this Selection self, IHasID element) => self.Toggle(element.ID);


    public static IEnumerable<TType> RemoveSelection<TType>(this IEnumerable<TType> self, Selection selection) where TType : IHasID => self.Where(val => !selection.Includes(val.ID));

    /// <summary>
    /// Keeps only the items whose ID is not in the selection, while ApplySelection below does the
    /// opposite and keeps only matching items.
    /// </summary>
    public static IEnumerable<TType> Filter<TType>(this IEnumerable<TType> self, Selection selection) where TType : IHasID => self.Where(val => !selection.Includes(val.ID));
    public static IEnumerable<TType> ApplyFilter<TType>(this IEnumerable<TType> self, IEnumerable<IHasID> some) where TType : IHasID => self.Filter(some.AsSelection());

    public static IEnumerable<TType> ApplySelection<TType>(this IEnumerable<TType> self, Selection selection) where TType : IHasID => self.Where(val => selection.Includes(val.ID));

    public static bool Contains(this Selection self, int val) => self.Value.Contains(val);
    public static bool Contains(this Selection self, IHasID val) => self.Value.Contains(val.ID);

    public static Selection Concat(this Selection selection, IEnumerable<Selection> other) {
        // Each step builds a new Selection from the concatenated values, so the result must be
        // taken from the return value rather than from the argument.
        foreach (var k in other) selection = selection.Concat(k);
        return selection;
    }

    public static void Add(this Selection self, Selection other) => other.ForEach(self.Add);
    public static void Remove(this Selection self, Selection other) => other.ForEach(self.Remove);

    public static Selection IntersectSelections(this Selection selection, Selection other) => selection.Intersect(other).AsSelection();
    public static Selection Concat(this Selection selection, Selection other) => new(selection.Value.Concat(other.Value));

    public static Selection Concat<TOther>(this Selection selection, IEnumerable<TOther> other)
        where TOther : IHasID
        => selection.Concat(other.AsSelection());

    /// <summary>
    /// Returns the IDs of selection that are absent from other, as a new Selection.
    /// </summary>
    public static Selection Filter(this Selection selection, Selection other) => selection.Where(i => !other.Contains(i)).AsSelection();

    public static Selection Filter<TOther>(this Selection selection, IEnumerable<TOther> other)
        where TOther : IHasID
        => selection.Filter(other.AsSelection());

    public static Selection AsSelection<TID>(this IEnumerable<TID> self) where TID : IHasID => new(self.Select(i => i.ID));

    public static Selection AsSelection(this IEnumerable<uint> self) => self.Select(i => (int)i).AsSelection();
    public static Selection AsSelection(this IEnumerable<int> self) => new(self);

    /// <summary>
    /// Orders the IDs through SortedList before copying them to an array.
    /// </summary>
    public static int[] AsSortedArray(this Selection selection) => selection.SortedList().ToArray();
}
