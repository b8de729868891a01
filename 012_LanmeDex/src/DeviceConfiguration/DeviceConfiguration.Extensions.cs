/*
 * Fluent helpers for declaring which device data implementation applies to which devices.
 * Qualifiers combine through And and Or into composites. A data type is bound to a concrete
 * DRANOVEXData implementation through a serializer, and When or IsImplementedBy pairs that
 * serializer with a qualifier to form a DeviceDataRule. DeviceQualifierFactory gathers conditions
 * through chained calls that each return the same factory, and a device qualifies only when every
 * added condition holds.
 */
using LanmeDex.Qualifiers;
using System;

using IxdaVel.Types;
using NorleRo.Types;

using LanmeDex.Data;
using LanmeDex.DeviceDataConfiguration;
using LanmeDex.DeviceDataConfiguration.DataRules;
using LanmeDex.Types;

namespace LanmeDex.DeviceConfiguration;

internal static class DataConfigExtensions
{
    /// <summary>
    /// Each call nests a new two-item composite, so a.And(b).And(c) builds ((a AND b) AND c).
    /// </summary>
    public static IDeviceQualifier And(this IDeviceQualifier self, IDeviceQualifier other) => new DeviceQualifierComposite(self, other) { ANDLogic = true };

    public static IDeviceQualifier Or(this IDeviceQualifier self, IDeviceQualifier other) => new DeviceQualifierComposite(self, other) { ANDLogic = false };

    public static DRANOVEXDataSerializer IsImplementedBy<TDataType>(this VASDataType type)
        where TDataType : DRANOVEXData
    {
        // TDataType needs a parameterless constructor, because the instance is created here to
        // read its DataInfo and to seed the serializer.
        DRANOVEXData created = (DRANOVEXData)Activator.CreateInstance(typeof(TDataType))!;
        // Binding an implementation whose DataInfo reports a different data type throws
        // ArgumentException instead of producing a serializer.
        if (created.DataInfo.DataType != type) throw new ArgumentException($"{created} is not a valid {type}");
        return new DRANOVEXDataSerializer(created);
    }

    /// <summary>
    /// This overload has no type constraint and no data type check, so the cast throws at runtime
    /// if TDataType is not a DRANOVEXData.
    /// </summary>
    public static DeviceDataRule IsImplementedBy<TDataType>(this IDeviceQualifier self)
    {
        DRANOVEXData created = (DRANOVEXData)Activator.CreateInstance(typeof(TDataType))!;
        DRANOVEXDataSerializer serializer = new DRANOVEXDataSerializer(created);
        return new DeviceDataRule(serializer, self);
    }

    public static DeviceDataRule IsAlwaysImplementedBy<TDataType>(this VASDataType type)
        where TDataType : DRANOVEXData
    {
        var serializer = type.IsImplementedBy<TDataType>();
        return serializer.When(DeviceQualifier.Always);
    }

    public static DeviceDataRule When(this DRANOVEXDataSerializer self, IDeviceQualifier qualifier) => new DeviceDataRule(self, qualifier);
}

public class DeviceQualifierFactory : IDeviceQualifier
{
    /// <summary>
    /// Starts empty with AND logic, so a factory with no added conditions qualifies every device.
    /// </summary>
    private DeviceQualifierComposite qualifier = new DeviceQualifierComposite() { ANDLogic = true };

    public bool IsQualified(DRANOVEXDevice device)
    {
        return qualifier.IsQualified(device);
    }

    public DeviceQualifierFactory IsAnyCategoryOf(params DRANOVEXDevCat[] eligibleCats)
    {
        DRANOVEXDeviceQualifier deviceQualifier = device =>
        {
            var list = device.DeviceType.GetDeviceCategories();
            // True when the device has at least one of the eligible categories.
            return list.Intersect(eligibleCats).Count() > 0;
        };
        qualifier.Add(deviceQualifier);
        return this;
    }

    public DeviceQualifierFactory IsCategory(params DRANOVEXDevCat[] mustHaveCats)
    {
        DRANOVEXDeviceQualifier deviceQualifier = device =>
        {
            var list = device.DeviceType.GetDeviceCategories();
            // True when the device has every listed category. Intersect yields distinct values, so
            // a duplicate in mustHaveCats, such as {A, A}, needs a count of 2 that can never be
            // reached.
            return list.Intersect(mustHaveCats).Count() == mustHaveCats.Count();
        };
        qualifier.Add(deviceQualifier);
        return this;
    }

    public DeviceQualifierFactory IsDevice(params DRANOVEXDeviceType[] devices)
    {
        DRANOVEXDeviceQualifier deviceQualifier = device =>
        {
            var list = devices.ToList();
            return list.Contains(device.DeviceType);
        };
        qualifier.Add(deviceQualifier);
        return this;
    }

    public DeviceQualifierFactory IsDevice(DRANOVEXDeviceType device) => IsDevice(new[] { device });

    public DeviceQualifierFactory IsCategory(DRANOVEXDevCat cat)
    {
        DRANOVEXDeviceQualifier deviceQualifier = device =>
        {
            var list = device.DeviceType.GetDeviceCategories();
            return list.Contains(cat);
        };
        qualifier.Add(deviceQualifier);
        return this;
    }

    public DeviceQualifierFactory IsFirmware(Func<VersionNumber, bool> predicate)
    {
        // The null-forgiving access expects every checked device to have its SoftwareID set.
        DRANOVEXDeviceQualifier deviceQualifier = device => predicate(device.SoftwareID!.FirmwareVersion);
        qualifier.Add(deviceQualifier);
        return this;
    }
}
