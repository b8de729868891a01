/*
 * Attribute and value types that attach display metadata (name, unit, description, free-text
 * comments) to code elements, plus a simple name and description holder that implements
 * IDisplayable. DisplayAttribute keeps its name and description inside a DisplayInfoField and
 * reads them back through its properties, while Displayable stores them directly.
 */
using NorleRo.Interfaces;

namespace NorleRo.Attributes;

using System.ComponentModel;
using System.Diagnostics;

public interface IDisplayable : IHasName
{
   
    string Description { get; }
    
}

public class EnumValueAttribute<T> : System.Attribute where T : System.Enum
{


}

public class CommentAttribute : Attribute
{
    public string[] Comment { get; }
    /// <summary>
    /// Keeps the params array as passed; applying the attribute with no arguments yields an empty
    /// array.
    /// </summary>
    public CommentAttribute(params string[] comment)
    {
        this.Comment = comment;
    }
}

/// <summary>
/// Same storage as CommentAttribute; only the attribute type differs, so the two can be told apart
/// by type.
/// </summary>
public class WikiAttribute :CommentAttribute
{
    public WikiAttribute(params string[] comment):base(comment)
    {
        
    }
    
}

[AttributeUsage(AttributeTargets.All,AllowMultiple =false)]
public class DisplayAttribute : Attribute
{
    /// <summary>
    /// Name and Description read through the public DisplayInfo field, so replacing that field
    /// changes what they return.
    /// </summary>
    public virtual string Name { get=>DisplayInfo.Name; }
    public string Description { get => DisplayInfo.Description; }
    public string Value { get; set; } = "";
    public string Unit { get; set; } = "";
    public DisplayInfoField DisplayInfo;
    public DisplayAttribute(string name, string unit, string description)
    {
        DisplayInfo = new DisplayInfoField()
        {
            Name = name,
            Unit = unit,
            Description = description,

        };
        // Unit is stored both in DisplayInfo and in the Unit property; setting Unit later does not
        // update DisplayInfo.Unit.
        this.Unit = unit;
    }
    /// <summary>
    /// Shorter overloads pass an empty unit and, where omitted, an empty description.
    /// </summary>
    public DisplayAttribute(string name, string description) : this(name, "", description) { }
    public DisplayAttribute(string name) : this(name, "", "") { }
}


[DebuggerDisplay("{Name}")]
public class Displayable : IDisplayable
{
    /// <summary>
    /// Returns the interface type with an empty description.
    /// </summary>
    public static IDisplayable Create(string name) => new Displayable(name);
    public string Name { get; }
    public string Description { get; }

    public Displayable(string DisplayName, string Discription)
    {
        this.Name = DisplayName;
        this.Description = Discription;
    }
    public Displayable(string DisplayName) : this(DisplayName, "")
    {
    }
}
