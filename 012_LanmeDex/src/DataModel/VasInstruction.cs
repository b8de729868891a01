/*
 * Byte layouts for schedule sequences, schedule rules and the schedule container, read and written
 * by the array-value attribute serializer. BytePosition gives each field's byte range, and
 * DynamicLength marks a trailing variable-length byte run starting at the given offset. Sequence
 * models share offset and duration in bytes 0 to 3, and rule models share the count and time
 * fields in bytes 0 to 4.
 */
using LanmeDex.Serialization;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.DataModel
{
    public class SchSeqBaseDM : IMustHaveDefaultConstructor
    {
        [BytePosition(0, 1)]
        public int offset;
        [BytePosition(2, 3)]
        public int duration;
    }

    public class SchSeqDefault : SchSeqBaseDM, ISerilizableOld<SchSeqDefault>
    {
        public IDataSerializer<SchSeqDefault> DataSerializer => new ArrayValueAttributSerializer<SchSeqDefault>();
    }

    public class SchSeqFixrateDM : SchSeqBaseDM, ISerilizableOld<SchSeqFixrateDM>
    {
        /// <summary>
        /// Occupies the same bytes 4 to 6 as commIntervall in SchSeqCommIntDM; the variant type
        /// decides how those bytes are read.
        /// </summary>
        [BytePosition(4, 6)]
        public int fixrate;

        public IDataSerializer<SchSeqFixrateDM> DataSerializer => new ArrayValueAttributSerializer<SchSeqFixrateDM>();
    }

    public class SchSeqCommIntDM : SchSeqBaseDM, ISerilizableOld<SchSeqCommIntDM>
    {
        [BytePosition(4, 6)]
        public int commIntervall;

        /// <summary>
        /// Get the data serializer for the SchSeqCommIntDM class.
        /// </summary>
        public IDataSerializer<SchSeqCommIntDM> DataSerializer => new ArrayValueAttributSerializer<SchSeqCommIntDM>();
    }

    public class SchRuleBaseDM : IMustHaveDefaultConstructor
    {
        [BytePosition(0)]
        public byte sequenceCount;
        [BytePosition(1, 2)]
        public int startTime;
        [BytePosition(3, 4)]
        public int endTime;
    }

    public class SchRuleDefaultDM : SchRuleBaseDM, ISerilizableOld<SchRuleDefaultDM>
    {
        [BytePosition(5, 6)]
        public int periodLength;

        /// <summary>
        /// Holds the concatenated sequence bytes starting at byte 7; ScheduleRuleNoSkipCount splits
        /// them by SequenceCount.
        /// </summary>
        [DynamicLength(7)]
        public ByteArray sequences;

        //interface implementation
        public IDataSerializer<SchRuleDefaultDM> DataSerializer => new ArrayValueAttributSerializer<SchRuleDefaultDM>();
    }

    public class SchRuleSkipCountDM : SchRuleBaseDM, ISerilizableOld<SchRuleSkipCountDM>
    {
        /// <summary>
        /// Placing the skip count at byte 5 moves periodLength to bytes 6 and 7 and the sequences
        /// to byte 8.
        /// </summary>
        [BytePosition(5)]
        public byte skipCount;
        [BytePosition(6, 7)]
        public int periodLength;

        [DynamicLength(8)]

        public ByteArray sequences;

        public IDataSerializer<SchRuleSkipCountDM> DataSerializer => new ArrayValueAttributSerializer<SchRuleSkipCountDM>();
    }

    internal class ScheduleDataModel : IMustHaveDefaultConstructor, ISerilizableOld<ScheduleDataModel>
    {
        /// <summary>
        /// Represents the rules in the schedule data model.
        /// </summary>
        [DynamicLength(0)]
        public ByteArray rules;
        public IDataSerializer<ScheduleDataModel> DataSerializer => new ArrayValueAttributSerializer<ScheduleDataModel>();
    }
}
