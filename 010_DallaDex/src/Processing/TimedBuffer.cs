/*
 * Keeps values added within a sliding time window and returns the survivors on each add.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NorleRo.Interfaces;
using NorleRo.Linq;

namespace DallaDex.Processing
{
    public class TimedBuffer<TValue>
    {
        List<Timed<TValue>> values = new List<Timed<TValue>>();


        public TimeSpan Window { get; set; } = TimeSpan.FromSeconds(10);

        public IEnumerable<TValue> Add(TValue value)
        {
            values.Add(new Timed<TValue>(value));
            
            var now = DateTime.Now;

            // Keeps entries stamped no earlier than now minus Window: with the default 10 s,
            // values added at 0 s and 12 s leave only the 12 s one after the second add.
            values = values.SplitOnPredicate(date => date.TimeStamp >= now - Window, out var old).ToList();

            return values.SelectValues();
        }

        public void Clear() => values.Clear();
    }

}
