/*
 * Maps a 12-byte drop-off record: a two-byte fire count, a status byte and a log count byte, then
 * relative and absolute times of four bytes each.
 */
namespace LanmeDex.Data
{
    using LanmeDex.DataModel;
    using LanmeDex.Types.Attributes;
    using NorleRo.Classes;

    public class DropOffPageData : ByteField
    {
        [BytePosition(LSByte: 0, MSByte: 1)]
        public int fire_count;

        [BytePosition(SingleBytePosition: 2)]
        public byte status;

        [BytePosition(SingleBytePosition: 3)]
        public byte count;

        [BytePosition(LSByte: 4, MSByte: 7)]
        public int relativeTime;

        [BytePosition(LSByte: 8, MSByte: 11)]
        public int absoluteTime;
    }
}
