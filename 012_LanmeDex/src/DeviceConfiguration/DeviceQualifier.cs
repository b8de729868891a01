/*
 * Provides factory methods for device qualifiers. When hands a fresh DeviceQualifierFactory to the
 * caller's action, so in lambdas like device => device.IsCategory(...) the parameter is that
 * factory being set up, not a device. WhenAny and WhenAll wrap qualifiers in a composite joined by
 * OR or by AND.
 */
using LanmeDex.Qualifiers;
using System;
using LanmeDex.DeviceConfiguration;
using NorleRo.Types;

namespace LanmeDex.DeviceConfiguration
{
    public class DeviceQualifier
    {
        public static IDeviceQualifier Always => new DeviceQualifierComposite();
        public static IDeviceQualifier Device(params DRANOVEXDeviceType[] deviceTypes) => When(d => d.IsDevice(deviceTypes));

        public static IDeviceQualifier When(Action<DeviceQualifierFactory> ruleModification)
        {
            DeviceQualifierFactory factory = new DeviceQualifierFactory();
            ruleModification(factory);
            return factory;
        }
        public static IDeviceQualifier WhenAny(params IDeviceQualifier[] rules)
        {
            return new DeviceQualifierComposite(rules)
            {
                ANDLogic = false
            };
        }
        public static IDeviceQualifier WhenAll(params IDeviceQualifier[] rules)
        {
            return new DeviceQualifierComposite(rules)
            {
                ANDLogic = true
            };
        }
    }
}
