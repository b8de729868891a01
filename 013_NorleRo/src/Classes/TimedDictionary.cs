/*
 * A dictionary decorator that keeps a parallel timestamp for each key, taken when the key was last
 * added. The overridden Add, Remove and Clear keep the timestamps in step with the entries.
 */
using System;
using System.Collections.Generic;
using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace NorleRo.Classes
{
    public class TimedDictionary<TKey, TValue> : DictionaryDecorator<TKey, TValue>
    {
        private Dictionary<TKey, IHasTimestamp> timeStampDict = new();
		
        /// <summary>
        /// Returns true only when both the value and its timestamp are found.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue? value, out IHasTimestamp? timeStamp)
        {
            value = default;
            timeStamp = null;
            
            if (TryGetValue(key, out value) && timeStampDict.TryGetValue(key, out timeStamp))
            {
                return true;
            }
            
            return false;
        }
	    
        /// <summary>
        /// Missing keys are ignored. The handler runs only on a stored value, which is then written
        /// back.
        /// </summary>
        public void Update(TKey key, Action<TValue> valueHandler)
        {
            if (TryGetValue(key, out var value))
            {
                valueHandler.Invoke(value);
                this.AddOrUpdate(key, value);
            }
        }

        public override void Add(TKey key, TValue value)
        {
            // Re-adding a key replaces its timestamp with a fresh Timed.
            timeStampDict.AddOrUpdate(key, new Timed());
            base.Add(key, value);
        }

        public override bool Remove(TKey key)
        {
            timeStampDict.TryRemove(key);
            return base.Remove(key);
        }

        public override void Clear()
        {
            timeStampDict.Clear();
            base.Clear();
        }
    }
}
