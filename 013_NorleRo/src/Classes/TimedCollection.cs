/*
 * Holds values wrapped with a timestamp. When RemoveAfter is set, it discards entries that are no
 * longer recent enough whenever a value is added or successfully removed.
 */
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Classes;

public class TimedCollection<TValue>
{
    private List<Timed<TValue>> list = [];

    public TimeSpan? RemoveAfter { get; init; }

    public void Add(TValue value)
    {
        cleanup();

        list.Add(value);
    }

    public void Remove(TValue value)
    {
        // Only the first equal entry is removed.
        var entry = list.Where(t => t.Value.Equals(value)).FirstOrDefault();
        if (entry is not null)
        {
            list.Remove(entry);
            cleanup();
        }
    }

    public bool ContainsValue(TValue value, out IHasTimestamp timestamp)
    {
        timestamp = null!;
        // No cleanup runs here, so an entry that has aged past RemoveAfter can still be found
        // until the next Add or successful Remove.
        if (list.TryGetValue(t => t.Value.Equals(value), out var timed))
        {
            timestamp = timed;
            return true;
        }
        return false;
    }

    public IEnumerable<TValue> GetValues => IHasValueSelectorExtensions.SelectValues(list);

    void cleanup()
    {
        if (RemoveAfter == null) return;
        var newList = list.Where(v => v.IsMoreRecentThan(RemoveAfter.Value)).ToList();

        if (newList.Count != list.Count)
            list = new(newList);
    }
}
