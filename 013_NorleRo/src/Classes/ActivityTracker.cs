/*
 * Records the last time each ID was seen, and tests that time with a caller-supplied predicate.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace NorleRo.Classes;

public class ActivityTracker<TIdentifier> where TIdentifier : IHasID
{
    private readonly Dictionary<int, DateTime> activities = new();
    public virtual void Update(TIdentifier id)
    {
        // Uses local time from DateTime.Now, so predicates must compare against local time.
        activities.AddOrUpdate(id.ID, DateTime.Now);
    }

    public bool Evaluate(TIdentifier id, Predicate<DateTime> validation)
    {
        // If the activity is not found, it is considered invalid
        if (activities.TryGetValue(id.ID, out var time) == false)
            return false;

        if (validation(time) == true)
        {
            return true;
        }

        // A failed check removes the entry, so later checks fail until Update is called again.
        activities.TryRemove(id.ID);
        return false;
    }

    public void Remove(TIdentifier id)
    {
        activities.TryRemove(id.ID);
    }

}
