/*
 * Renames the framework's DistinctBy, ToHashSet, TakeLast and Prepend. Each is a one-line
 * pass-through that returns the framework result unchanged.
 */
using System.Linq;
using NorleRo.Interfaces;

namespace NorleRo.Linq;

public static class AmbigiousLinqResolveExtesnions
{
    /// <summary>
    /// For duplicate IDs, keeps the first item seen and drops later ones.
    /// </summary>
    public static IEnumerable<TItem> DistinctByID<TItem>(this IEnumerable<TItem> self) where TItem : IHasID => self.DistinctBy(item => item.ID);

    public static HashSet<TItem> AsHashSet<TItem>(this IEnumerable<TItem> self) => self.ToHashSet();
    public static IEnumerable<TItem> LastTake<TItem>(this IEnumerable<TItem> self, int amount) => self.TakeLast(amount);

    public static IEnumerable<TType> AddFirst<TType>(this IEnumerable<TType> self, TType firstElement) => self.Prepend(firstElement);
}
