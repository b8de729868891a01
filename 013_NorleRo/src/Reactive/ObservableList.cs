/*
 * A list whose contents are replaced as a whole and announced on a Changed signal. UpdateSource
 * and Clear swap in a new backing list before notifying. A reference taken earlier from Value
 * therefore keeps showing the old contents. AddRange builds on UpdateSource.
 */
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

public class ObservableList<TItem> : IObservableList<TItem>
{
    protected List<TItem> _items = [];
    private Signal changed = new();

    public ISignal Changed => changed;
    public IReadOnlyList<TItem> Value => _items;

    public int Count => _items.Count;

    public virtual void UpdateSource(IEnumerable<TItem> items)
    {
        // ToList copies the sequence before the field is replaced. AddRange relies on this,
        // because its Concat lazily reads the current items.
        _items = items.ToList();
        NotifyChanged();
    }

    public void NotifyChanged()
    {
        changed.Notify();
    }

    public void Clear()
    {
        _items = [];
        NotifyChanged();
    }

    public IEnumerator<TItem> GetEnumerator()
    {
        return _items.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

public static class ObservableListExtensions
{
    public static void AddRange<TItems>(this ObservableList<TItems> self, IEnumerable<TItems> items)
    {
        self.UpdateSource(self.Concat(items));
    }
}
