/*
 * Holds a list that readers see as empty while UpdateSource swaps it in. Updates copy the input
 * with ToList, so later changes to the caller's sequence don't show.
 */
using System.Collections.Generic;
using System.Linq;
using NorleRo.Interfaces;

namespace DevUI.Classes;
public class LockingList<TValue> : ILocking, IHasValue<IReadOnlyList<TValue>>
{
    public IReadOnlyList<TValue> Value => IsUpdating ? empty : source;
    public bool IsUpdating { get; private set; }

    private readonly List<TValue> empty = [];
    private List<TValue> source = [];

    public void UpdateSource(IEnumerable<TValue> values)
    {
        IsUpdating = true;
        source = values.ToList();
        IsUpdating = false;
    }
}
