/*
 * Dictionary that also accepts a whole KeyValuePair in Add; as with the base Add, a duplicate key
 * throws ArgumentException.
 */
using System.Collections.Generic;

namespace NorleRo.Generics
{
    public class KeyValueDictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey,TValue>
    {
        public void Add( KeyValuePair<TKey, TValue> pair ) => base.Add( pair.Key, pair.Value );
    }
}
