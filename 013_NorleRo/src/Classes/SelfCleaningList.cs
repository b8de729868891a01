/*
 * Keeps a list that drops every item matching a removal predicate each time items are added.
 */
using NorleRo.Linq;


using System;
using System.Collections;
using System.Collections.Generic;

namespace NorleRo.Classes;

public class SelfCleaningList<TValue> : IEnumerable<TValue>
{
    private readonly Predicate<TValue> removeCondition;
    private List<TValue> items = new();

    public SelfCleaningList(Predicate<TValue> removeCondition)
    {
        this.removeCondition = removeCondition;
    }

    public void Add(TValue value)
    {
        items.Add(value);
        CleanUp();
    }

    public void AddRange(IEnumerable<TValue> value)
    {
        items.AddRange(value);
        CleanUp();
    }

    public void CleanUp()
    {
        // Rebuilds the list from the items the predicate rejects. An item that starts to match
        // later stays until the next Add, AddRange or CleanUp call.
        items = items.WhereNotPredicate(removeCondition).ToList();
    }

    public IEnumerator<TValue> GetEnumerator() => items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
