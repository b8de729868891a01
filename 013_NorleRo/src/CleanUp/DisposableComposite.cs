namespace NorleRo.CleanUp;

/// <summary>
/// A scope built from a set of disposables; Add puts one more in.
/// </summary>
public class DisposableComposite : Scope
{
    public DisposableComposite() { }

    public DisposableComposite(IEnumerable<IDisposable> disposables)
    {
        foreach (var disposable in disposables)
            AddDisposable(disposable);
    }

    public void Add(IDisposable disposable) => AddDisposable(disposable);
}
