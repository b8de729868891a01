/*
 * Reads the DeviceQualifierAttribute instances on every value of an enum once, and returns a
 * function that looks up the combined qualifier for a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Types;
using NorleRo.EnumHelpers;
using NorleRo.Linq;
using NorleRo.Reflexion;

namespace LanmeDex.Qualifiers;

public sealed class DeviceQualifierEnumAnaylzer
{

    public Func<TEnum, IDeviceQualifier> AnalyzeQualifers<TEnum>(bool valueWhenNotSpecified) where TEnum : Enum
    {
        var qualifiers = new Dictionary<TEnum, IDeviceQualifier>();

        foreach (TEnum v in Enums.GetValues<TEnum>())
        {
            var found = v.GetCustomAttributes().SelectType<DeviceQualifierAttribute>();
            if (found.Any())
            {
                qualifiers.Add(v, found.ConvertToQualifier());
            }
            else
            {
                // Only values with no qualifier attributes at all fall back to AllowNone or
                // AllowAll, as the flag says. Values that have attributes always go through
                // ConvertToQualifier.
                switch (valueWhenNotSpecified)
                {

                    case false:
                        qualifiers.Add(v, DeviceQualifier.AllowNone);
                        break;
                    case true:
                    default:
                        qualifiers.Add(v, DeviceQualifier.AllowAll);
                        break;

                }
            }
        }
        return (field) =>
        {
            // The returned function captures the dictionary. A value outside Enums.GetValues, such
            // as an undefined number cast to the enum, throws KeyNotFoundException.
            return qualifiers[field];
        };
    }
}
