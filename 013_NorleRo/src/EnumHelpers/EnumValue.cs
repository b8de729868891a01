/*
 * Pairs an enum member's name with its integer value; ToString gives the name alone, which name
 * lookups print.
 */
using System.Diagnostics;
using NorleRo.Interfaces;

namespace NorleRo.EnumHelpers;

[DebuggerDisplay("{Name} ({Value})")]
public record EnumValue
    : Named<int>
{
    public EnumValue(string Name, int Value)
        : base(Name, Value)
    {
    }
    public override string ToString()
    {
        return this.Name;
    }
}
