/*
 * Extends the list wrapper so that adding, removing, clearing, inserting and membership checks run
 * under a ReadWriteLock, with writes exclusive and Contains shared.
 */
using System.Collections.Generic;

using System;

namespace NorleRo.Classes;
/// <summary>
/// Thread save list
/// </summary>
/// <typeparam name="TItem">The type of items</typeparam>
public class VolatileList<TItem> : ListDecorator<TItem>
{
    private ReadWriteLock sempahore = new();
    public override void Add(TItem item) => sempahore.Write(() => base.Add(item));

    public override void AddRange(IEnumerable<TItem> items) => sempahore.Write(() => base.AddRange(items));

    public override bool Remove(TItem item) => sempahore.Write(() => base.Remove(item));

    public override bool RemoveRange(IEnumerable<TItem> items) => sempahore.Write(() => base.RemoveRange(items));

    public override void Clear() => sempahore.Write(base.Clear);

    public override bool Contains(TItem item) => sempahore.Read(() => base.Contains(item));

    public override void Insert(int index, TItem item) => sempahore.Write(() => base.Insert(index, item));

    /// <summary>
    /// Copies the items under the read lock and returns an enumerator over that copy, so writes
    /// made during enumeration neither show up nor break the loop.
    /// </summary>
    public override IEnumerator<TItem> GetEnumerator()
    {
        List<TItem> list = new List<TItem>();
        sempahore.Read(() => _items.ForEach(list.Add));
        return list.GetEnumerator();
    }

}
