/*
 * Record pairing a value with the local time it was wrapped, convertible implicitly to and from
 * the bare value.
 */
using System;
using NorleRo.Interfaces;

namespace NorleRo.Logging
{
    public record TimeStampValue<TValue>( TValue Value ) : IHasValue<TValue>, IHasTimestamp
    {
        public static implicit operator TValue( TimeStampValue<TValue> item ) => item.Value;
        public static implicit operator TimeStampValue<TValue>( TValue value ) => new TimeStampValue<TValue>(value);
        /// <summary>
        /// The timestamp is an instance field, so record equality includes it: two wraps of the
        /// same value made at different moments are not equal.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly DateTime timeStamp = DateTime.Now;
        public DateTime TimeStamp => timeStamp;
    }

}
