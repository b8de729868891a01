/*
 * Treats lists of ID holders as keyed by ID: RemoveID drops the first entry with a matching ID,
 * ContainsID tests for one, and ReplaceOrAdd swaps the first match in its own slot or appends.
 */
using System.Collections.Generic;
using System.Linq;
using NorleRo.Interfaces;

namespace NorleRo.SystemClasses;

public static class IDListExtensions {
    public static void RemoveID<TType>(this List<TType> self, TType item) where TType : IHasID
        => self.RemoveFirstWhere(t => t.ID == item.ID);

    public static bool ContainsID<TType>(this List<TType> self, IHasID item) where TType : IHasID
                => self.Any(l => l.ID == item.ID);

    public static void ReplaceOrAdd<TType>(this List<TType> self, TType item) where TType : IHasID
    {
        if (self.ContainsID(item))
        {
            self.ReplaceWhere(d => d.ID == item.ID, item);
        } else self.Add(item);
    }
}
