/*
 * Attributes placed on classes, enums, properties or fields to declare which devices a member
 * applies to. Each constructor stores a finished DeviceQualifier in the protected qualifier field,
 * and GetQualifier hands it out. DeviceTypeAttribute restricts the device type.
 * FirmwareMajorAttribute and PCBMajorAttribute restrict the major version, either to a list of
 * exact values or against one bound given as a comparison string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;
using static LanmeDex.Qualifiers.CategoryQualifiers;

namespace LanmeDex.Qualifiers;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
public abstract class DeviceQualifierAttribute : Attribute
{
    protected DeviceQualifier? qualifier;
    public virtual DeviceQualifier GetQualifier()
        => qualifier;

    /// <summary>
    /// Maps a comparison string to the Include flag and direction used by DeviceQualifier.Version.
    /// For example, "&gt;=" gives (true, Greater) and "&lt;" gives (false, Lesser). Any other
    /// string, including the empty one, means an exact match.
    /// </summary>
    public static (bool Include, DeviceQualifier._compare Compare) Parse(string s)
    {
        return s switch
        {
            ">" => (false, DeviceQualifier._compare.Greater),
            ">=" => (true, DeviceQualifier._compare.Greater),
            "<" => (false, DeviceQualifier._compare.Lesser),
            "<=" => (true, DeviceQualifier._compare.Lesser),
            _ => (true, DeviceQualifier._compare.Equal)
        };
    }

}
public class DeviceTypeAttribute : DeviceQualifierAttribute
    ,IHasName
{
    public DeviceTypeAttribute(params DRANOVEXDeviceType[] types)
    {
        qualifier = new DeviceQualifier.DeviceType() { AllowedTypes = types };
    }
    /// <summary>
    /// Names the attribute by its allowed types, joined by commas.
    /// </summary>
    public virtual string Name => string.Join(", ",(qualifier as DeviceQualifier.DeviceType).AllowedTypes);
}


public class FirmwareMajorAttribute : DeviceQualifierAttribute
{
    public FirmwareMajorAttribute(params int[] majorVersion)
    {
        // Several majors are joined with OR, so FirmwareMajor(2, 3) accepts firmware major 2 or 3.
        // Given no numbers, the OR is empty and accepts nothing.
        qualifier = new DeviceQualifier.Composite.OR()
        {
            Qualifiers = [.. (from v in majorVersion
                              select new DeviceQualifier.FirmwareVersion()
                              {
                                  Comparer = DeviceQualifier._compare.Equal,
                                  Include = true,
                                  Major = v
                              })]
        };
    }
    /// <summary>
    /// A single int binds to this overload rather than the params one. Through the empty comparer
    /// string, it produces a plain Equal check.
    /// </summary>
    public FirmwareMajorAttribute(int MajorVersion)
        : this("", MajorVersion) { }

    public FirmwareMajorAttribute(string comparer, int MajorVersion)
    {
        var compare = Parse(comparer);
        qualifier = new DeviceQualifier.FirmwareVersion()
        {
            Comparer = compare.Compare,
            Include = compare.Include,
            Major = MajorVersion,
        };
    }
    public override DeviceQualifier GetQualifier() => qualifier;


}

public class PCBMajorAttribute : DeviceQualifierAttribute
{
    public PCBMajorAttribute(params int[] majorVersion)
    {
        qualifier = new DeviceQualifier.Composite.OR()
        {
            Qualifiers = [.. (from v in majorVersion
                              select new DeviceQualifier.PCBVersion()
                              {
                                  Comparer = DeviceQualifier._compare.Equal,
                                  Include = true,
                                  Major = v
                              })]
        };
    }
    public PCBMajorAttribute(int MajorVersion)
        : this("", MajorVersion) { }

    public PCBMajorAttribute(string comparer, int MajorVersion)
    {
        var compare = Parse(comparer);
        qualifier = new DeviceQualifier.PCBVersion()
        {
            Comparer = compare.Compare,
            Include = compare.Include,
            Major = MajorVersion,
        };
    }
    public override DeviceQualifier GetQualifier() => qualifier;
}
