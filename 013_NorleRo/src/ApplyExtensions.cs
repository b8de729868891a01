namespace NorleRo;

public static class ApplyExtensions
{
    /// <summary>
    /// Runs the action on the object and hands the same object on, so it can end a chain.
    /// </summary>
    public static T Apply<T>(this T self, Action<T> action)
    {
        action(self);
        return self;
    }

    /// <summary>
    /// Hands the object to the function and returns what it makes of it.
    /// </summary>
    public static TResult Apply<T, TResult>(this T self, Func<T, TResult> function) => function(self);
}
