using NorleRo.Attributes;

namespace NorleRo.Types;

/// <summary>
/// A single displayed value with its name, unit and description.
/// </summary>
public class DisplayableObject : IDisplayable
{
    public string Name { get; }
    public string Description { get; }
    public string Unit { get; }
    public string Value { get; set; } = "";

    public DisplayableObject(string name)
    {
        Name = name;
        Description = "";
        Unit = "";
    }

    /// <summary>
    /// Takes name, unit, description and value from the Display attribute.
    /// </summary>
    public DisplayableObject(DisplayAttribute attribute)
    {
        Name = attribute.Name;
        Description = attribute.Description;
        Unit = attribute.Unit;
        Value = attribute.Value;
    }

    public DisplayableObject(DisplayableObject other)
    {
        Name = other.Name;
        Description = other.Description;
        Unit = other.Unit;
        Value = other.Value;
    }
}
