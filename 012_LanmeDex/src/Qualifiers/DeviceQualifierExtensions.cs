/*
 * Groups qualifier attributes into DeviceQualifier trees, and provides helpers that search those
 * trees and test devices against them. ParseAttributes starts a new group at each
 * DeviceTypeAttribute and attaches the attributes that follow it. ConvertToQualifier then turns
 * the groups into a single qualifier.
 */
using System.Collections.Generic;
using System.Linq;
using NorleRo;
using NorleRo.Generics;
using NorleRo.Linq;

namespace LanmeDex.Qualifiers;

internal sealed record _collector(DeviceTypeAttribute attr)
{
    public List<DeviceQualifierAttribute> Other { get; } = [];
    public DeviceQualifier Create()
    {
        if (!Other.Empty())
        {
            // After Reverse, the device-type qualifier comes first, followed by the other
            // qualifiers in reverse order of appearance. AND requires all of them to pass.
            return new DeviceQualifier.Composite.AND()
            {
                Qualifiers =
                Other.Select((o) => o.GetQualifier()).Concat([attr.GetQualifier()]).Reverse()
                .ToArray()
            };
        }
        return attr.GetQualifier();
    }
}
public static class DeviceQualifierExtensions
{



    public static bool TryGetInner<TQualifer>(this DeviceQualifier self, out TQualifer[] found) where TQualifer : DeviceQualifier
    {
        List<TQualifer> results = [];
        // A node that is itself of the requested type is returned alone, without searching its
        // children. Otherwise, composites are searched recursively and all matches are collected.
        if (self is TQualifer)
        {
            found = [(TQualifer)self];
            return true;
        }
        else if (self is DeviceQualifier.Composite comp)
        {
            foreach (var inner in comp.Qualifiers)
            {
                if (TryGetInner(inner, out found))
                {
                    results.AddRange(found);
                }
            }

        }

        found = [.. results];
        return found.Length > 0;
    }

    internal static IEnumerable<DeviceQualifier> ParseAttributes(IEnumerable<DeviceQualifierAttribute> attributes)
    {
        Optional<_collector> current = new();
        foreach (var attr in attributes)
        {
            // Each DeviceTypeAttribute closes the current group and opens a new one. Attributes
            // seen before the first one join no group and are not returned.
            if (attr is DeviceTypeAttribute devAttr)
            {
                if (current.HasValue)
                {
                    yield return current.Value.Create();
                }
                current = new _collector(devAttr);
            }
            else if (current.HasValue)
            {
                current.Value.Other.Add(attr);
            }
        }
        if (current.HasValue)
        {
            yield return current.Value.Create();
        }
    }

    public static DeviceQualifier ConvertToQualifier(this IEnumerable<DeviceQualifierAttribute> attr)
    {
        var devQual = ParseAttributes(attr)
            .ToArray();
        // No groups means AllowAll, and one group is used as it is. Several groups are
        // alternatives, so a device needs to satisfy any one of them.
        return devQual.Length switch
        {
            0 => DeviceQualifier.AllowAll,
            1 => devQual[0],
            _ => new DeviceQualifier.Composite.OR()
            {
                Qualifiers = devQual
            },
        };
    }

    /// <summary>
    /// An empty sequence qualifies no device.
    /// </summary>
    public static bool IsQualified(this IEnumerable<DeviceQualifier> input, DRANOVEXDevice device)
        => input.Any(q => q.IsQualified(device.SoftwareIdentifier));

    public static bool IsQualified (this IDeviceQualifier input, DRANOVEXDevice device) 
        => input.IsQualified(device.SoftwareIdentifier);
}
