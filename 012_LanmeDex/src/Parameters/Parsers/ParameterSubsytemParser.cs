/*
 * Finds the public nested types of ParameterDefinitions that carry a Subsystem attribute and
 * returns them ordered by subsystem; TestClass runs that discovery inside Failable.Try.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;
using LanmeDex.Types;

namespace LanmeDex.Parameters.Parsers;

internal sealed class ParameterSubsytemParser
{
    public List<Type> Parse()
    {
        return ParseWithSubsystem().Select(i => i.type).ToList();
    }

    public List<(Type type, DeviceSubsystem subsystem)> ParseWithSubsystem()
    {
        var ret = typeof(ParameterDefinitions)
            .GetNestedTypes()
            .Select(t =>
            {
                var prop = t.GetCustomAttribute<SubsystemAttribute>();

                return (t, prop);
            })
            .Where(t => t.prop != null)
            .Select(t => (t.t, t.prop!.subsystem))
            .ToList();

        // List.Sort is not stable, so types sharing a subsystem may come out in any order.
        ret.Sort((i1, i2) => i1.subsystem.CompareTo(i2.subsystem));

        return ret;
    }

    public Failable TestClass()
    {
        return Failable.Try(Parse);
    }
}
