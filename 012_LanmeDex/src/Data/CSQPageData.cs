/*
 * Maps a 5-byte record: a four-byte log time, then the code byte that CSQData casts to CSQStatus.
 */
namespace LanmeDex.Data
{
    using LanmeDex.DataModel;
    using LanmeDex.Types.Attributes;
    using NorleRo.Classes;
    using static LanmeDex.Data.CSQData;

    public class CSQPageData : ByteField
    {
        [BytePosition(LSByte: 0, MSByte: 3)]
        public int csq_log_time;

        [BytePosition(SingleBytePosition: 4)]
        public byte csq_code;
    }
}
