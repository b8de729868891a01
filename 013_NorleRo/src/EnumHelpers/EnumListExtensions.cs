/*
 * Extension methods over an EnumList that look up members by integer value and describe the list's
 * values as text. The two text methods call isSequential to choose between a compact form for a
 * gap-free ascending run and a full listing.
 */
using NorleRo.Linq;

namespace NorleRo.EnumHelpers;

public static class EnumListExtensions
{
    public static bool IsDefined(this EnumList self, int value, out EnumValue valueResult)
        => self.TryGet(v => v.Value == value, out valueResult);
    public static bool IncludesValue(this EnumList self, int value)
        => self.Any(p => p.Value == value);
    public static string GetNameOfValue(this EnumList self, int value)
    {
        // Unknown values come back as their number, e.g. 7 gives "7"; known ones use the member's
        // ToString, which is its name.
        if (!self.TryGet(v => v.Value == value, out var result))
            return $"{value}";
        return $"{result}";
    }
    public static bool isSequential(this EnumList self)
    {
        var values = self.Select(v => v.Value);
        var min = values.Min();
        var max = values.Max();
        var range = Enumerable.Range(min, max - min + 1);
        // Order counts: 0,1,2 passes but 2,1,0 fails, and an empty list throws in Min.
        return values.SequenceEqual(range);
    }
    public static string ValueRangeToString(this EnumList self)
    {
        var values = self.Select(v => v.Value);
        if (!self.isSequential())
            return String.Join(", ", values);

        return $"{values.Min()} - {values.Max()}";
    }
    public static string ValuesToString(this EnumList self)
    {
        var values = self.Select(v => v.Value);
        if (!self.isSequential())
            return String.Join(", ", self.Select(v => v.Name + " : " + v.Value.ToString("X2")));

        var min = values.Min();
        return (min != 0 ? $"from {min}: " : "") +
            String.Join(", ", self.Select(v => v.Name));
    }
}
