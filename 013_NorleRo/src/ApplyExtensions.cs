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
}
