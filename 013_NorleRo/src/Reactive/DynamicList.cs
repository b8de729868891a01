/*
 * An observable list that, after each change, publishes which items arrived and which left. It
 * finds them by comparing the new contents with the previous snapshot through FilterSelection.
 * Added and Removed filter one shared subject by direction.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

public class DynamicList<TValue> : ObservableList<TValue>, IDynamicList<TValue> where TValue : IHasID
{
    public IObservable<IEnumerable<TValue>> Added => changes.Where(p => p.Item2 == direction.Added).Select(p => p.Item1);
    public IObservable<IEnumerable<TValue>> Removed => changes.Where(p => p.Item2 == direction.Removed).Select(p => p.Item1);

    public DynamicList()
    {
        this.Subscribe(trackMyself);
    }

    enum direction { Added, Removed }
    private Subject<(IEnumerable<TValue>,direction)> changes = new();
    private IReadOnlyList<TValue> lastValues = new List<TValue>();

    private void trackMyself(IReadOnlyList<TValue> newValues)
    {
        var addedValues = newValues.FilterSelection(lastValues);
        var removedValues = lastValues.FilterSelection(newValues);
        
        // For each change, Added is published before Removed. Both fire on every change, even when
        // their set is empty.
        changes.OnNext((addedValues, direction.Added));
        changes.OnNext((removedValues, direction.Removed));

        // The snapshot is kept for the next comparison. It starts as an empty list, so the first
        // change reports every item as added.
        lastValues = newValues;
    }
}
