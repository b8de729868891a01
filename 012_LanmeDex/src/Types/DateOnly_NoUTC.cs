/*
 * Wraps a DateOnly in a record with implicit conversions both ways. Value is required, so the
 * wrapper needs an initializer, and record equality compares the date.
 */
using System;
using NorleRo.Interfaces;

namespace LanmeDex.Types
{
    public record DateOnly_NoUTC : IHasValue<DateOnly>
    {
        public static implicit operator DateOnly_NoUTC(DateOnly date)
        => new() { Value = date };
        public static implicit operator DateOnly(DateOnly_NoUTC date)
            => date.Value;
        public required DateOnly Value { get; set; }
        public override string ToString()
        {
            return Value.ToString();
        }
        public string ToString(string format)
        {
            return Value.ToString(format);
        }
    }
}
