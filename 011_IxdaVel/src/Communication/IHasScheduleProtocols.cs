using NorleRo.Classes;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;

namespace IxdaVel.Communication
{
    /// <summary>
    /// Schedule protocols; isUser selects the user schedule variant.
    /// </summary>
    public interface IHasScheduleProtocols : IHasProtocols
    {
        ReadProtocol ReadSchedule(DRANOVEXScheduleType scheduleType, bool isUser);
        Protocol WriteSchedule(ByteArray scheduleArray, DRANOVEXScheduleType scheduleType, bool isUser);
    }
}
