namespace NorleRo.CleanUp;

/// <summary>
/// Factories for disposables.
/// </summary>
public static class Disposables
{
    /// <summary>
    /// A disposable that does nothing.
    /// </summary>
    public static IDisposable DoNothing => new ActionDisposable(() => { });

    /// <summary>
    /// Runs the action on the first Dispose only.
    /// </summary>
    public static IDisposable Do(Action onDispose) => new ActionDisposable(onDispose);

    public static DisposableComposite Collect(params IDisposable[] disposables) => new(disposables);

    public static DisposableComposite Collect(IEnumerable<IDisposable> disposables) => new(disposables);

    /// <summary>
    /// Runs the actions, in order, when the result is disposed.
    /// </summary>
    public static DisposableComposite DoCollect(params Action[] onDispose) => new(onDispose.Reverse().Select(Do));

    private sealed class ActionDisposable(Action onDispose) : IDisposable
    {
        private Action? action = onDispose;

        public void Dispose() => Interlocked.Exchange(ref action, null)?.Invoke();
    }
}
