/*
 * Wraps a List so that subclasses can override most of its operations, as VolatileList does, while
 * the base versions forward straight to the inner list.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace NorleRo.Classes;

public class ListDecorator<TType> : IList<TType>
{
    protected List<TType> _items { get; set; } = [];
    public virtual TType this[int index] { get => _items[index]; set => _items[index] = value; }

    public int Count => _items.Count;

    public bool IsReadOnly => false;

    public virtual void Add(TType item) => _items.Add(item);
    public virtual void AddRange(IEnumerable<TType> items) => _items.AddRange(items);
    public virtual void Clear() => _items.Clear();
    public virtual bool Contains(TType item) => _items.Contains(item);
    public void CopyTo(TType[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
    public virtual IEnumerator<TType> GetEnumerator() => _items.GetEnumerator();
    public int IndexOf(TType item) => _items.IndexOf(item);
    /// <summary>
    /// An index outside 0 to Count is ignored instead of throwing; an index equal to Count appends
    /// at the end.
    /// </summary>
    public virtual void Insert(int index, TType item)
    {
        if (index >= 0 && index <= Count)
            _items.Insert(index, item);
    }

    public virtual bool Remove(TType item) => _items.Remove(item);
    /// <summary>
    /// ToList forces every removal before Any runs, so all items are tried. Removing [a, x] from
    /// [a, b] removes a and returns true.
    /// </summary>
    public virtual bool RemoveRange(IEnumerable<TType> items) => items.Select(_items.Remove).ToList().Any(r => r);
    public void RemoveAt(int index)
    {
        if (index < 0 || index >= Count)
            return;
        _items.RemoveAt(index);
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
