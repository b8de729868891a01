/*
 * Wraps a DateTime in a record that converts implicitly to and from DateTime and prints as the
 * wrapped value.
 */
using NorleRo.Interfaces;

namespace NorleRo.Classes;

public record DateTime_NoUTC : IHasValue<DateTime>
{
    public static implicit operator DateTime_NoUTC(DateTime date) =>
        new(){ Value = date };
    public static implicit operator DateTime(DateTime_NoUTC date) =>
        date.Value;
    
    public required DateTime Value { get; set; }
    
    public override string ToString() =>
        Value.ToString();
    public string ToString(string? format) =>
        Value.ToString(format);
}
