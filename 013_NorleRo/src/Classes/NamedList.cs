using NorleRo.Interfaces;

namespace NorleRo.Classes;

/// <summary>
/// A list that carries a name.
/// </summary>
public class NamedList<TItem>(string name) : List<TItem>, IHasName
{
    public string Name { get; } = name;
}
