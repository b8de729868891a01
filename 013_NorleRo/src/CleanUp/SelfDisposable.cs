namespace NorleRo.CleanUp;

/// <summary>
/// Wraps a subscription that can end itself: the factory gets an unsubscribe action and returns
/// the subscription. Calling that action, even while the factory still runs, or disposing this
/// object disposes the subscription once.
/// </summary>
public class SelfDisposable : IDisposable
{
    private readonly object sync = new();
    private IDisposable? subscription;
    private bool disposed;

    public SelfDisposable(Func<Action, IDisposable> subscribe)
    {
        var created = subscribe(Dispose);
        lock (sync)
        {
            if (!disposed)
            {
                subscription = created;
                return;
            }
        }
        created.Dispose();
    }

    public void Dispose()
    {
        IDisposable? toDispose;
        lock (sync)
        {
            if (disposed) return;
            disposed = true;
            toDispose = subscription;
            subscription = null;
        }
        toDispose?.Dispose();
    }
}
