namespace NorleRo.Logging;

/// <summary>
/// Marks the kind of thing whose use is logged.
/// </summary>
public static class LogFlag
{
    /// <summary>
    /// A property whose reads and writes are logged.
    /// </summary>
    public interface Property
    {
    }
}
