/*
 * Combines device qualifiers into one: with AND logic every member must accept the device,
 * otherwise any one member is enough.
 */
using LanmeDex.Qualifiers;
using System;

using NorleRo.Classes;

namespace LanmeDex.DeviceConfiguration;

public class DeviceQualifierComposite : CompositeObject<IDeviceQualifier>, IDeviceQualifier
{
    public bool ANDLogic { get; set; } = false;

    public DeviceQualifierComposite() : base(Array.Empty<IDeviceQualifier>()) { }

    public DeviceQualifierComposite(params IDeviceQualifier[] args) : base(args) { }

    /// <summary>
    /// An empty composite qualifies every device under either logic, whereas a plain Any over no
    /// items would return false.
    /// </summary>
    public bool IsQualified(DRANOVEXDevice device)
        => IsEmpty() ? true : (ANDLogic ? items.All(predicate => predicate.IsQualified(device)) : items.Any(predicate => predicate.IsQualified(device)));

    /// <summary>
    /// Wraps a bare delegate so it can sit in the same item list as other qualifiers.
    /// </summary>
    public void Add(DRANOVEXDeviceQualifier delegat) => Add(new delegateQualifier { qualifier = delegat });

    private class delegateQualifier : IDeviceQualifier
    {
        public DRANOVEXDeviceQualifier qualifier { get; set; }
        public bool IsQualified(DRANOVEXDevice device) => qualifier(device);
    }
}
