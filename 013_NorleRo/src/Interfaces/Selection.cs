/*
 * An editable set of integer IDs held in a HashSet, so adding an ID twice keeps one copy and
 * enumeration order isn't defined.
 */
using System.Collections;
using System.Diagnostics;
using NorleRo.Linq;

namespace NorleRo.Interfaces;

[DebuggerDisplay("Selection of {Count} Items")]
public class Selection : IEnumerable<int>
{
    /// <summary>
    /// Lets a single int stand where a Selection is expected, e.g. 5 becomes a one-item set.
    /// </summary>
    public static implicit operator Selection(int first) => new(first);
    private HashSet<int> items = [];
    public static Selection Flatten(params Selection[] many)
        => new Selection([]).Concat(many);
    /// <summary>
    /// Returns a new instance on each access, so clearing or adding to it never affects other
    /// callers.
    /// </summary>
    public static Selection Empty => new();
    public Selection(params int[] args) : this(args.ToList())
    { }
    public int Count
           => items.Count;
    public bool NotEmpty
        => Count > 0;
    public bool IsEmpty => Count == 0;
    public IEnumerable<int> Value => items;
    public Selection(IEnumerable<int> selection)
    {
        items = selection.AsHashSet();
    }
    public void Clear() => items.Clear();
    public void Add(int i) => items.Add(i);
    public void Remove(int i) => items.Remove(i);

    public bool Includes(int id)
        => items.Contains(id);

    public bool Includes(uint id)
        => items.Contains((int)id);

    public IEnumerator<int> GetEnumerator() => items.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
