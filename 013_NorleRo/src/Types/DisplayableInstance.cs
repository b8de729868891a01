using NorleRo.Attributes;

namespace NorleRo.Types;

/// <summary>
/// A displayed item of a container; copies keep its name and description.
/// </summary>
public class DisplayableInstance : IDisplayable
{
    public string Name { get; }
    public string Description { get; }

    public DisplayableInstance(DisplayableInstance other)
    {
        Name = other.Name;
        Description = other.Description;
    }
}
