/*
 * Adds each IHasID item to an int-keyed dictionary under its ID through AddOrUpdate, in sequence
 * order.
 */
using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace NorleRo.Types;
public static class DictionaryValueExtensions
{
    public static void AddRange<TType>(this Dictionary<int,TType> self, IEnumerable<TType> more)
        where TType:IHasID
        {
        foreach(var item in more)
            self.AddOrUpdate(item.ID,item);
    }


}
