/*
 * A list whose add, remove, clear and lookup calls each run under a ReadWriteLock, with writes
 * taking the exclusive lock and lookups the shared one.
 */
using System.Collections;
using NorleRo.Interfaces;

namespace NorleRo.Classes;

public partial class VolatileCollection<TValue> : IEnumerable<TValue>
{
    private List<TValue> list = new();
    private ReadWriteLock sempahore = new();
    public int Count => list.Count;
    public void Add(TValue item) => sempahore.Write(() => list.Add(item));

    public bool Contains(TValue item) => sempahore.Read(() => list.Contains(item));

    public void Clear() => sempahore.Write(list.Clear);

    public bool Remove(TValue item) => sempahore.Write(() => list.Remove(item));

    /// <summary>
    /// Enumerates a copy taken under the read lock.
    /// </summary>
    public IEnumerator<TValue> GetEnumerator() => sempahore.Read(() => list.ToList()).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Returns the default of TValue when the list is empty.
    /// </summary>
    public TValue? FirstOrDefault() => sempahore.Read(() => list.FirstOrDefault());
}
