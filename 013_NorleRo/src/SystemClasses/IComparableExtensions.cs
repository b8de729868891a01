/*
 * Maps an operator string to a test on the sign of CompareTo; "!" and "!=" both mean not equal.
 * For example, 3.UseComparer(">=", 2) returns true because CompareTo is positive. An unknown
 * operator throws ArgumentException.
 */
namespace NorleRo.SystemClasses;

public static class IComparableExtensions
{
    public static bool UseComparer<T>(this IComparable<T> self, string comparer, T other)
    {
        var result = self.CompareTo(other);

        return comparer switch
        {
            ">=" => result >= 0,
            "<=" => result <= 0,
            ">" => result > 0,
            "<" => result < 0,
            "=" or "==" => result == 0,
            "!" or "!=" => result != 0,

            _ => throw new ArgumentException("invalid comparer " + comparer, nameof(self))
        };
    }
}
