/*
 * A log signature pairs a sender with a purpose. Plain strings and (owner, purpose) tuples convert
 * to it implicitly, and signatures without an owner use the shared IOwner.Empty placeholder.
 */
using NorleRo.Formatters;

namespace NorleRo.Logging;

public record LogSigniature(object sender, string Purpose)
{
    /// <summary>
    /// Built fresh on each access, yet as a record it equals every other Debug signature, because
    /// Empty is one shared instance.
    /// </summary>
    public static LogSigniature Debug => new(IOwner.Empty, "Debug");
    public static LogSigniature Anonymous(string purpose)
        => new(IOwner.Empty, purpose);
    public static implicit operator LogSigniature((IOwner owner, string purpose) tuple)
        => new(tuple.owner, tuple.purpose);
    public static implicit operator LogSigniature(string purpose)
        => Anonymous(purpose);
}
public interface IOwner
{
    public static IOwner Fix(object o) => Empty;
    public static IOwner Empty { get; } = new Dummy();
    public record Dummy : IOwner { }
}
public static class LogSigniatureExtensions
{
    /// <summary>
    /// Signs a post that a binding makes to itself: no owner, only the purpose.
    /// </summary>
    public static LogSigniature Internal(this string purpose) => LogSigniature.Anonymous(purpose);
}
