/*
 * Protocol set that reads a schedule of a given type as bytes and writes one back; isUser selects
 * the user or non-user variant.
 */
using NorleRo.Classes;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;

namespace IxdaVel.Communication
{
    public interface IHasScheduleProtocols : IHasProtocols
    {
        ReadProtocol ReadSchedule(VASScheduleType scheduleType, bool isUser);
        Protocol WriteSchedule(ByteArray scheduleArray, VASScheduleType scheduleType, bool isUser);
    }
}
