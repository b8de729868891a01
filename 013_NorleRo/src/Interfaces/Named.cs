namespace NorleRo.Interfaces;

/// <summary>
/// Base for objects that have a settable name, empty until set.
/// </summary>
public class Named : IMayHaveName
{
    public string Name { get; set; } = "";
}

/// <summary>
/// A value with the name it is shown under.
/// </summary>
public record Named<TValue>(string Name, TValue Value) : IHasName, IHasValue<TValue>;
