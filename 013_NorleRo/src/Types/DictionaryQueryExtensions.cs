/*
 * ContainsKey and TryGetValue wrappers keyed by the ID of an IHasID, so callers pass the object
 * instead of its integer key.
 */
using NorleRo.Interfaces;

namespace NorleRo.Types;

public static class DictionaryQueryExtensions 
{
    

    public static bool ContainsID<TValue>(this IDictionary<int,TValue> self, IHasID id)
    where TValue: IHasID
    => self.ContainsKey(id.ID);

    public static bool TryGetID<TValue>(this IDictionary<int, TValue> self,IHasID id, out TValue value)
     where TValue : IHasID
     => self.TryGetValue(id.ID,out value);
}
