/*
 * Specializes the generic tree definition for Parameter items, optionally passing a name to the
 * base.
 */
using System;
using LanmeDex.Types;
using NorleRo.Structures;

namespace LanmeDex.Parameters;

public class ParameterTreeDefinition : TreeDefinition<Parameter>
{
    public ParameterTreeDefinition() { }
    public ParameterTreeDefinition(String name) : base(name) { }
}
