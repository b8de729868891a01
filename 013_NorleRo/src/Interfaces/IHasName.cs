namespace NorleRo.Interfaces;

/// <summary>
/// Anything that carries a name; the name is read-only here, IMayHaveName makes it settable.
/// </summary>
public interface IHasName
{
    string Name { get; }

    /// <summary>
    /// The name of any object that has one, otherwise null.
    /// </summary>
    public static string? GetName(object? item) => (item as IHasName)?.Name;
}
