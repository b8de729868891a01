/*
 * A named integer that prints as its name and shows both name and value in the debugger.
 */
using System.Diagnostics;

using NorleRo.Interfaces;

namespace LanmeDex.Types;

[DebuggerDisplay("{Name} ({Value})")]
public record EnumValue : NamedValue<int>
{
    public EnumValue(string Name, int Value) : base(Name, Value) { }
    public override string ToString() => Name;
}
