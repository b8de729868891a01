/*
 * Integer sequence helpers: turning counts or (start, count) tuples into ranges, building lists
 * from a factory, checking whether numbers are consecutive, and grouping sorted numbers into runs.
 */
namespace NorleRo.Types.Integer;
using NorleRo.Classes;

using System.Collections.Generic;
using System.Linq;

public static class IntegerAlgorithmExtensions 
{
    public static IEnumerable<int> AsRange(this (int start, int count) self)
        =>Enumerable.Range(self.start, self.count);
    public static IEnumerable<int>AsRange(this int self,int start=0) => Enumerable.Range(start, self);
    public static IEnumerable<TCast> AsRange<TCast>(this int self, Func<int,TCast> cast, int start=0) => AsRange(self, start).Select(cast);

    /// <summary>
    /// Calls the getter once per element, self times in all, so each element is a separate result.
    /// </summary>
    public static List<TType> Construct<TType>(this int self, Getter<TType> construcor) => self.AsRange().Select(_ => construcor()).ToList();
    /// <summary>
    /// Unless keepOrder is set the numbers are sorted first; empty or single-item input is
    /// sequential and duplicates fail. Example: 3, 1, 2 is sequential, but not with keepOrder,
    /// since 3 is not followed by 4.
    /// </summary>
    public static bool IsSequential(this IEnumerable<int> self, bool keepOrder= false)
    {
        if (self.Count() <= 1)
            return true;
        if(!keepOrder)
        {
            var lst = self.ToList();
            lst.Sort();
            self = lst;
        }
        var last = self.First();
        foreach(var next in self.Skip(1))
        {
            if (++last != next)
                return false;
        }
        return true;

    }
    /// <summary>
    /// Sorts the input, then groups consecutive values into runs of at most maxBatch. Example: 1,
    /// 2, 3, 7 gives (1,3),(7,1); 1 to 7 with maxBatch 5 gives (1,5),(6,2). A duplicate value
    /// starts a new run.
    /// </summary>
    public static List<(int start, int range)> ZipSequential(this IEnumerable<int> self, int maxBatch=5)
    {
        self = self.OrderBy(x => x).ToList();

        var lst = new List<(int start, int range)>();
        var ind = 0;
        var span = 0;
        foreach(var addr in self)
        {
            if(addr==ind+span && span<maxBatch)
            {
                span++;
                continue;
            }
            if(span>0)
                lst.Add((ind,span));
            ind = addr; 
            span = 1;
        }
        if(span>0)
            lst.Add((ind,span));
        return lst;
        
    }

}
