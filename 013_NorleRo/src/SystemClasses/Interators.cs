/*
 * Builds integer sequences eagerly into a list.
 */
namespace NorleRo.SystemClasses;

public static class Interators
{
    /// <summary>
    /// end is exclusive: Range(2,5) gives 2,3,4, and start &gt;= end gives an empty list.
    /// </summary>
    public static IEnumerable<int> Range(int start, int end)
    {
        List<int> items = [];

        if (start >= end)
            return items;

        while(start < end)
        {
            items.Add( start++ );
        }

        return items;
    }

    public static IEnumerable<int> Count(int start, int count)
    {
        return Range(start, start + count );
    }

    public static IEnumerable<int> Count(int count)
    {
        return Count(0, count );
    }

    /// <summary>
    /// Ignores each integer and calls selector once per element, e.g. Count(3).Select(f) calls f
    /// three times.
    /// </summary>
    public static IEnumerable<TType> Select<TType>(this IEnumerable<int> self, Func<TType> selector)
    {
        return self.Select(i => selector.Invoke());
    }
}
