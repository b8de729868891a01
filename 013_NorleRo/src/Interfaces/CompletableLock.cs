namespace NorleRo.Interfaces;

/// <summary>
/// Completes once Decrement has been called TaskCount times, or earlier through SetCompleted.
/// beforeCompleted runs just before completion; its result is the success the lock completes with.
/// </summary>
public class CompletableLock : Completable
{
    private int remaining;
    protected Func<bool> beforeCompleted = () => true;

    public CompletableLock(int TaskCount) => remaining = TaskCount;

    public void Decrement()
    {
        if (Interlocked.Decrement(ref remaining) == 0)
            SetCompleted();
    }

    public override void SetCompleted(bool success = true)
    {
        if (HasCompleted) return;
        var result = beforeCompleted();
        base.SetCompleted(success && result);
    }
}
