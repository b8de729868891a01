/*
 * Describes seven-byte config frames as field classes with byte positions, and adds a
 * GetConfigType extension that forwards to ScheduleRequests.
 */
using NorleRo.Classes;
using IxdaVel.Types;
using LanmeDex.Types.Attributes;
using SelreTra.Protocol;

namespace IxdaVel.Communication
{
    public static class USBCommandsB
    {
        /// <summary>
        /// Lets callers write scheduleType.GetConfigType(isUser).
        /// </summary>
        public static Int16 GetConfigType(this VASScheduleType type, bool isUser)
        {
            return SelreTra.Protocol.Types.ScheduleRequests.GetConfigType(type, isUser);
        }
        [FieldSize(7)]
        public class Config : ByteField
        {


            [BytePosition(0)]
            public byte command;
            [BytePosition(1, 2)]
            public Int16 configType;

            /// <summary>
            /// Derives from ByteField, not Config, so WriteSchedule and ReadParameter declare only
            /// the length at bytes 5–6.
            /// </summary>
            public abstract class WithLength : ByteField
            {
                [BytePosition(5, 2)]
                public Int16 length;
            }
            public class ReadSchedule : Config { }
            public class WriteSchedule : WithLength { }
            public class ReadParameter : WithLength { }


        }

    }
}
