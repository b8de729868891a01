/*
 * Declares fixed-width binary record layouts for schedules as ByteField subclasses that hold no
 * logic of their own. Each public field carries a ByteCount attribute giving its width in bytes
 * and, for most fields, big-endian order. Widths are often narrower than the C# field type, so a
 * 3-byte int or a 1-byte count is packed into fewer bytes than the type holds. GPS-specific
 * variants reuse the general header and rule-header shapes, with the length split into single
 * bytes or an extra skip-count byte added.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;
using static NorleRo.Classes.ByteArrayExtensions;
using static NorleRo.Classes.FromByteArrayDeserializers;
using static NorleRo.Classes.ToByteArraySerializers;
using static NorleRo.Classes.ByteArrayLinqExtension;
using static NorleRo.Parsers.CompositeParser;
using static NorleRo.Formatters.StringFormater;
using static NorleRo.Parsers.BaseTypeParser;

namespace LanmeDex.Schedules;

public static class ScheduleFields {
    /// <summary>
    /// Six bytes: longitude then latitude, each packed into three big-endian bytes rather than the
    /// four an int holds.
    /// </summary>
    public class VFPolygon : ByteField {
        [ByteCount(3, Endian.Big)]
        public int Longitude;
        
        [ByteCount(3, Endian.Big)]
        public int Latitude;
    }

    public class Camera {
        /// <summary>
        /// Twenty-eight bytes in total; no field here names an Endian, so byte order follows the
        /// ByteCount attribute's default.
        /// </summary>
        public class Rule : ByteField {
            [ByteCount(1)]
            public byte RuleType;

            [ByteCount(1)]
            public byte MainTrigger;

            [ByteCount(2)]
            public short FileSize;

            [ByteCount(4)]
            public int StartTime;

            [ByteCount(4)]
            public int EndTime;
        
            [ByteCount(4)]
            public int OnTime;
        
            [ByteCount(4)]
            public int CycleTime;
        
            [ByteCount(2)]
            public ushort MainTriggerConfig;

            [ByteCount(2)]
            public ushort ExtSettings0;
        
            [ByteCount(2)]
            public ushort ExtSettings1;

            [ByteCount(2)]
            public ushort ExtSettings2;
        }
    }

    //<summary>
    // a header that is used to identify the schedule with length and a CRC
    //</summary>
    public class Header : ByteField {
        /// <summary>
        /// Two big-endian bytes each, four bytes in all.
        /// </summary>
        [ByteCount(2, Endian.Big)]
        public short CRC = 0;

        [ByteCount(2, Endian.Big)]
        public short Length = 0;
    }

    /// <summary>
    /// Seven bytes: unsigned 16-bit offset and duration followed by a 3-byte value.
    /// </summary>
    public class Sequence : ByteField {
        [ByteCount(2, Endian.Big)]
        public ushort Offset;

        [ByteCount(2, Endian.Big)]
        public ushort Duration;

        [ByteCount(3, Endian.Big)]
        public int Value = 0;
    }

    /// <summary>
    /// The Sequence layout without the value, four bytes.
    /// </summary>
    public class SequenceNoValue : ByteField {
        [ByteCount(2, Endian.Big)]
        public ushort Offset;

        [ByteCount(2, Endian.Big)]
        public ushort Duration;
    }

    /// <summary>
    /// Seven bytes: a one-byte sequence count followed by three signed 16-bit values.
    /// </summary>
    public class RuleHeader : ByteField {
        [ByteCount(1, Endian.Big)]
        public byte SequenceCount = 0;

        [ByteCount(2, Endian.Big)]
        public short StartTime = 0;
    
        [ByteCount(2, Endian.Big)]
        public short EndTime = 0;
    
        [ByteCount(2, Endian.Big)]
        public short PeriodLength = 0;
    }

    public static class GPS {
        /// <summary>
        /// Same four-byte size as the plain Header, but the length half is declared as two single
        /// bytes, Length_LSB and Length_MSB_SkipCount.
        /// </summary>
        public class Header : ByteField {
            [ByteCount(2, Endian.Big)]
            public short CRC = 0;

            [ByteCount(1, Endian.Big)]
            public byte Length_LSB = 0;

            [ByteCount(1, Endian.Big)]
            public byte Length_MSB_SkipCount =0;
        }

        /// <summary>
        /// Eight bytes: the RuleHeader fields in the same declaration order, with a one-byte
        /// SkipCount placed between EndTime and PeriodLength.
        /// </summary>
        public class RuleHeaderSkipCount : ByteField {
            [ByteCount(1, Endian.Big)]
            public byte SequenceCount = 0;

            [ByteCount(2, Endian.Big)]
            public short StartTime = 0;
        
            [ByteCount(2, Endian.Big)]
            public short EndTime = 0;
        
            [ByteCount(1, Endian.Big)]
            public byte SkipCount = 0;
        
            [ByteCount(2, Endian.Big)]
            public short PeriodLength = 0;
        }
    

    }

}
