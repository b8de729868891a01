using NorleRo.Reactive;

namespace NorleRo.CleanUp;

/// <summary>
/// Owns disposables and releases them, latest first, when it is disposed. Disposing fires once,
/// before the disposables are released; a disposable added after disposal is disposed at once.
/// </summary>
public class Scope : IScope
{
    private readonly List<IDisposable> disposables = [];
    private readonly Signal disposing = new();

    public ISignal Disposing => disposing;
    public bool IsDisposed { get; private set; }

    public virtual void AddDisposable(IDisposable disposable)
    {
        if (IsDisposed)
        {
            disposable.Dispose();
            return;
        }
        lock (disposables)
            disposables.Add(disposable);
    }

    public virtual void Dispose()
    {
        if (IsDisposed) return;
        IsDisposed = true;
        disposing.Notify();
        IDisposable[] items;
        lock (disposables)
        {
            items = disposables.ToArray();
            disposables.Clear();
        }
        for (int i = items.Length - 1; i >= 0; i--)
            items[i].Dispose();
        disposing.Dispose();
    }
}
