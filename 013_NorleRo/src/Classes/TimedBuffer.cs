/*
 * Keeps recently timestamped items. Every Add drops entries older than Window unless KeepAlive
 * spares them, then caps the count at Size by keeping the newest. Pruning happens only inside Add,
 * so Current may hold expired items between calls. TimedValueBuffer exposes the payloads of Timed
 * wrappers, and TimedRecorder collects wrapped values without pruning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Classes
{
    public class TimedBuffer<TTimed> where TTimed : IHasTimestamp
    {
        public TimeSpan Window { get; set; } = TimeSpan.FromSeconds(10);

        private List<TTimed> values = new List<TTimed>();
        public IEnumerable<TTimed> Current => values;

        public int? Size { get; set; } = null;
        public Predicate<TTimed> KeepAlive { get; set; } = _ => false;

        public IEnumerable<TTimed> Add(TTimed value)
        {
            values.Add(value);
            var now = DateTime.Now;
		            
            values = values.SplitOnPredicate(date => KeepAlive(date) || date.TimeStamp >= now - Window, out var dropped).ToList();

            if (Size != null && values.Count > Size)
            {
                // Example: Size 3 with five entries keeps the last three added.
                values = values.TakeLast((int)Size).ToList();
            }

            return values;
        }

        public void Clear()
        {
            values.Clear();
        }
    }
    
    public class TimedValueBuffer<TValue>: TimedBuffer<Timed<TValue>>, IEnumerable<TValue>
    {
        
        public IEnumerable<TValue> Add(TValue value)
        {
            // The value is converted to Timed<TValue> for the base Add. Returning this lets
            // callers enumerate the plain values.
            base.Add(value);
            return this;
        }

        public new IEnumerator<TValue> GetEnumerator()
        {
            return IHasValueSelectorExtensions.SelectValues(Current).GetEnumerator();
        }
		
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class TimedRecorder<TValue> : EnumerableObject<Timed<TValue>>
    {
        public void Add(TValue value)
        {
            base.Add(new Timed<TValue>(value));
        }
    }
}
