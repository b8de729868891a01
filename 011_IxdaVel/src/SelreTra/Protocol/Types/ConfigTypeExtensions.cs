/*
 * Turns a schedule request attribute into the two-byte config identifier of the ConfigType member
 * tagged with an equal attribute, encoded low byte first.
 */
using System;
using IxdaVel.Configuration.Devices;
using IxdaVel.Types;
using SelreTra.Protocol.Types;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Types;

namespace SelreTra.Protocol.Types
{
    public static class ConfigTypeExtensions
    {
        public static ByteArray getConfig(this IxdaVel.ScheduleRequestAttribute request)
        {
            var getter = new IxdaVel.AttributeGetter<IxdaVel.ScheduleRequestAttribute, ConfigType>();
            var name = getter.getName(request);
            if (name == "") throw new Exception("Requested ConfigFile is not defined");
            var value = getter.getValue(name);
            // Example: a value of 0x0102 becomes the bytes 0x02, 0x01.
            return new NorleRo.Classes.ByteArray(new byte[] { (byte)value, (byte)((int)value >> 8 & 0xFF) });
        }
    }
}
