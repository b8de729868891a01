/*
 * Wraps a predicate in a new one that returns the opposite result on each call.
 */
namespace NorleRo.Classes;

public static class DelegateExtensions
{
    public static Predicate<TValue> Not<TValue>(this Predicate<TValue> self)
    {
        return (val)=> !self(val);
    }
}
