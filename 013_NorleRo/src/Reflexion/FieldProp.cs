/*
 * Describes one member by name and type with getter and setter delegates; unset accessors default
 * to returning a new object and ignoring writes.
 */
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Reflexion;
[System.Diagnostics.DebuggerDisplay("{Name}")]
public class FieldProp : Named
{
    public Type Type { get; init; }
    public object? Reference;

    public bool IsPublic = true;

    public Func<object?, object> GetValue { get; init; } = _ => new object();
    public delegate void Setter(object? Instance, object? Value);

    public Setter SetValue { get; init; } = (_, _) => { };
}
