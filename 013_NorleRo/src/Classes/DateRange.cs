/*
 * Describes inclusive date spans and compares them. It lists each day in a span and classifies how
 * one span's start and end fall within another.
 */
#region DateRange

namespace NorleRo.Classes;

public record DateRange(DateTime StartDate, DateTime EndDate) : IDateRange;

public static class IDateRangeExtensions
{
    public static List<DateTime> EnumerateDays(this IDateRange range)
    {
        var result = new List<DateTime>();
        // Both ends are included and the time of day is kept; a start after the end gives an empty
        // list.
        for (DateTime date = range.StartDate; date <= range.EndDate; date = date.AddDays(1))
            result.Add(date);
        return result;
    }

    /// <summary>
    /// True only when self lies wholly inside other, not the reverse.
    /// </summary>
    public static bool OverlapsFully(this IDateRange self, IDateRange other) =>
        self.Overlaps(other, out var mode) && mode == DateRangeOverlap.Contains;

    public static bool Overlaps(this IDateRange self, IDateRange other, out DateRangeOverlap mode)
    {
        mode = self.Overlaps(other);
        return mode != DateRangeOverlap.None;
    }

    /// <summary>
    /// Only self's endpoints are tested against other, inclusively. Both inside gives Contains,
    /// only the start gives Starts, only the end gives Ends. A self that strictly encloses other
    /// has neither endpoint inside and returns None.
    /// </summary>
    public static DateRangeOverlap Overlaps(this IDateRange self, IDateRange other)
    {
        var inRange = (DateTime date) => (date >= other.StartDate && date <= other.EndDate);

        var isStartTouched = inRange.Invoke(self.StartDate);
        var isEndTouched = inRange.Invoke(self.EndDate);
        if (isStartTouched)
            return isEndTouched ? DateRangeOverlap.Contains : DateRangeOverlap.Starts;
        else if (isEndTouched)
            return DateRangeOverlap.Ends;
        return DateRangeOverlap.None;
    }
}
#endregion
