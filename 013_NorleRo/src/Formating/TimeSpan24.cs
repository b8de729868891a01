/*
 * Record wrapping a TimeSpan in Total. The protected copy constructor copies all four properties,
 * so a with expression keeps them. Deconstruct yields only Total.
 */
namespace NorleRo.Formating;

public record TimeSpan24
{
    public TimeSpan Total { get; init; }

    public int Weeks { get; }

    public int Days { get; }

    public TimeSpan Hours { get; }

    public TimeSpan24(TimeSpan Total)
    {
        this.Total = Total;
    }

    protected TimeSpan24(TimeSpan24 original)
    {
        Total = original.Total;
        Weeks = original.Weeks;
        Days = original.Days;
        Hours = original.Hours;

    }

    public void Deconstruct(out TimeSpan Total)
    {
        Total = this.Total;
    }
}
