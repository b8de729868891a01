namespace NorleRo.Threading;

/// <summary>
/// Will act as a more readable this SyncLock() abstraction
/// (and allows constructor overloads)
/// </summary>
public static class Lock
{
    /// <summary>
    /// Returns a new blocked SyncLock
    /// </summary>
    public static SyncLock Aquire => new SyncLock();
}
