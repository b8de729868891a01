/*
 * Extension methods that treat IPage sequences as sets of page numbers: Flatten expands pages and
 * ranges into sorted single pages, Optimize rebuilds pages and ranges from them, and the other
 * helpers convert pages into request tokens and selections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;

using IxdaVel.Types;
using LanmeDex.Data;
using NorleRo.Interfaces;
using NorleRo.Types.Integer;

namespace DallaDex.Data;

public static class PageExtensions
{

    /// <summary>
    /// ZipSequential yields pairs that Page.Create reads as first page and count, with MaxPages
    /// passed through to it.
    /// </summary>
    public static List<IPage> Optimize(this IEnumerable<IPage> self, int MaxPages = 5) =>
        self.Flatten()
            .Select(p => p.PageNumber)
            .ZipSequential(MaxPages)
            .Select(r => Page.Create(r.Item1, r.Item2))
            .ToList<IPage>();

    /// <summary>
    /// Overlapping pages are counted once for each page that holds them.
    /// </summary>
    public static int CountPages(this IEnumerable<IPage> self) => 
        self.Sum(p => p.AmountPages);

    /// <summary>
    /// The iterator is filled even when false is returned: one number for a single page, none for a
    /// count of 0.
    /// </summary>
    public static bool IsRange(this IPage self, out IEnumerable<int> iterator)
    {
        iterator = Enumerable.Range(self.PageNumber, self.AmountPages);
        return self.AmountPages > 1;
    }

    public static bool Contains(this IPage self, IPage other)
    {
        if (self.IsRange(out var iterator))
        {
            if (other.IsRange(out var otherItr))
                return iterator.AsSelection().Contains(otherItr.AsSelection());
            else
                return iterator.Contains( other.PageNumber );
        }
        else // Self is not a range. Check if they are the same page.
        {
            // A single page matches any page with the same first number, even a range that runs
            // further.
            return self.PageNumber == other.PageNumber;
        }
    }

    public static IEnumerable<IPage> Flatten(this IEnumerable<IPage> self)
    {
        var sel = new Selection();

        foreach (var page in self)
            sel.Add(page.AsSelection());

        var pages = sel.Value.ToList();
        pages.Sort();

        return pages.Select(i => new Page(i));
    }

    public static IEnumerable<DataRequestToken> AsRequestToken(this IEnumerable<IPage> self, VASDataType type) => 
        self.Optimize()
            .Select(p => p.AsRequestToken(type));

    /// <summary>
    /// A page that is already a DataRequestToken is returned as it is, and type is ignored.
    /// </summary>
    public static DataRequestToken AsRequestToken(this IPage self, VASDataType type) =>
        self as DataRequestToken ?? new DataRequestToken(type, self.PageNumber, self.AmountPages);

    public static Selection AsSelection(this IPage self) => 
        self.AmountPages != 1 
            ? Enumerable.Range(self.PageNumber, self.AmountPages)
                        .AsSelection()
            : new Selection(self.PageNumber);
}
