/*
 * Range arithmetic over IMapAdress values, where each range starts at Adress and ends, exclusive,
 * at Adress + Size. Overlaps computes the span two ranges share. UnusedRanges and TryFindOverlaps
 * first order the ranges by ascending start. They then walk them with a WindowedIterator, taking
 * windows of consecutive items and advancing by a chosen step.
 */
using NorleRo.Generics;
using NorleRo.Parsers.Languages.Other;

namespace NorleRo.Classes;

public static class IMapAdressExtensions
{
    /// <summary>
    /// Exclusive end: a range at 0x100 with Size 0x10 ends at 0x110.
    /// </summary>
    public static int HighAdress(this IMapAdress self) => self.Size + self.Adress;
	
	public static IMapAdress MaxAddress(this IEnumerable<IMapAdress> self) => self.MaxBy(f => f.HighAdress());
	/// <summary>
	/// Combines a section's empty and allocated entries into one sequence ordered by start address.
	/// </summary>
	public static IEnumerable<IMapAdress> MergePlacements(this MapFilePlacement.Section self) => self.Empty.Concat(self.Allocated).OrderBy(b=>b.Adress);
    /// <summary>
    /// Takes whichever range starts first and checks whether it reaches past the other's start. The
    /// overlap begins at the later start and ends at the earlier end, so [10,20) and [15,30) give
    /// start 15 and size min(20,30) - 15 = 5. Ranges that only touch, like [10,20) and [20,30), do
    /// not overlap.
    /// </summary>
    public static bool Overlaps(this IMapAdress first, IMapAdress second, out IMapAdress overlap)
    {
        if (first.Adress <= second.Adress && first.HighAdress() > second.Adress)
        {
            overlap = new IMapAdress.Simple(second.Adress, Math.Min(first.HighAdress(), second.HighAdress()) - second.Adress);
            return true;
        }
        if (second.Adress <= first.Adress && second.HighAdress() > first.Adress)
        {
            overlap = new IMapAdress.Simple(first.Adress, Math.Min(first.HighAdress(), second.HighAdress()) - first.Adress);
            return true;
        }
        overlap = null;
        return false;
    }
    /// <summary>
    /// Reports the gap between each neighbouring pair in start order. For example, [0,10) followed
    /// by [16,20) yields a range at 10 with size 6. Neighbours that touch or overlap add nothing,
    /// and the walk stops once a window of two can no longer be taken.
    /// </summary>
    public static IEnumerable<IMapAdress> UnusedRanges(this IEnumerable<IMapAdress> self)
    {
        WindowedIterator<IMapAdress> stackIterator = WindowedIterator.Create(self.OrderByDescending(s => s.Adress).Reverse());
        List<IMapAdress> result = new List<IMapAdress>();
        while (!stackIterator.Finished)
        {
            if (!stackIterator.CanYield(2, out var section)) break;

            if (section is not null && section.Length == 2)
            {
                var prev = section[0];
                var next = section[1];
                if (prev.Adress + prev.Size < next.Adress)
                {
                    result.Add(new IMapAdress.Simple(prev.Adress + prev.Size, next.Adress - (prev.Adress + prev.Size)));
                }
            }
            stackIterator.MoveNext(1);
        }
        return result;
    }
	/// <summary>
	/// At each position the window grows from two items upward. If the first two items overlap, the
	/// overlap is recorded at once and the iterator steps by one. Otherwise, an overlap between the
	/// window's first and last item is held as deferred while the window keeps growing. The first
	/// larger window whose ends do not overlap records the held overlap. Returns true when at least
	/// one overlap was found.
	/// </summary>
	public static bool TryFindOverlaps<TMap>(this IEnumerable<TMap> self, out (IMapAdress overlap, TMap[] sections)[] overlaps) where TMap : IMapAdress
	{
		WindowedIterator<TMap> stackIterator = WindowedIterator.Create(self.OrderByDescending(s => s.Adress).Reverse());
		List<(IMapAdress overlap, TMap[] sections)> found = new List<(IMapAdress overlap, TMap[] sections)>();

		while (!stackIterator.Finished)
		{
			var remainingBefore = stackIterator.Remaining;
			Optional<(IMapAdress overlap, TMap[] sections)> deferred = new ();

			for (int segments = 2; segments <= stackIterator.Remaining; ++segments)
			{
				if (stackIterator.CanYield(segments, out var section))
				{
					if (section is not null && section.Length == 2)
					{
						var first = section[0];
						var next = section[1];
						if (first.Overlaps(next, out var overlap))
						{
							found.Add((overlap, section));
							stackIterator.MoveNext(1);
							break;
						}
					}
					if (section is [var prev, .., var last])
					{
						if (prev.Overlaps(last, out var overlap))
						{
							deferred.Value = (overlap, section);
							continue;
						}
					}

					if (deferred.HasValue)
					{
						found.Add(deferred);
						deferred.Clear();
                        // Steps past the window that held the deferred overlap: when the window of
                        // 4 no longer overlaps, the iterator moves on by 3.
                        stackIterator.MoveNext((uint)(segments - 1));
						break;
					}
				}
			}
			// Moves on by one when a pass did not advance, which keeps the loop from spinning; an
			// overlap still held when the window reached the end is recorded first.
			if(stackIterator.Remaining == remainingBefore)
			{
				if (deferred.HasValue)
					found.Add(deferred);
				stackIterator.MoveNext(1);
			}
		}
		overlaps = found.ToArray();
		return overlaps.Length > 0;
	}
}
