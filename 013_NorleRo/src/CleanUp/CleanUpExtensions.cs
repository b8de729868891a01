namespace NorleRo.CleanUp;

public static class CleanUpExtensions
{
    /// <summary>
    /// Ties self to the scope, so disposing the scope disposes self. Returns self.
    /// </summary>
    public static TType DisposeWith<TType>(this TType self, ICleanUp scope) where TType : IDisposable
    {
        scope.AddDisposable(self);
        return self;
    }

    /// <summary>
    /// Runs the action when the scope is disposed.
    /// </summary>
    public static TScope OnDisposal<TScope>(this TScope self, Action onDispose, string description = "") where TScope : ICleanUp
    {
        self.AddDisposable(Disposables.Do(onDispose));
        return self;
    }

    /// <summary>
    /// One disposable for all of them.
    /// </summary>
    public static DisposableComposite Collect(this IEnumerable<IDisposable> self) => Disposables.Collect(self);

    public static DisposableComposite Collect(this (IDisposable, IDisposable) self) => Disposables.Collect(self.Item1, self.Item2);

    /// <summary>
    /// Runs the action when the scope is disposed.
    /// </summary>
    public static void AddDisposable(this ICleanUp self, Action onDispose) => self.AddDisposable(Disposables.Do(onDispose));

    /// <summary>
    /// Runs each action when the scope is disposed.
    /// </summary>
    public static void AddDisposables(this ICleanUp self, params Action[] onDispose)
    {
        foreach (var action in onDispose) self.AddDisposable(action);
    }

    public static void AddDisposables(this ICleanUp self, params IDisposable[] disposables)
    {
        foreach (var disposable in disposables) self.AddDisposable(disposable);
    }
}
