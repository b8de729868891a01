/*
 * Maps an 8-byte activity record: a four-byte time, one unsigned byte each for X, Y and Z
 * activity, then a raw temperature byte.
 */
namespace LanmeDex.Data
{
    using LanmeDex.DataModel;
    using LanmeDex.Types.Attributes;
    using NorleRo.Classes;

    [SectorSize(MinAmountPages: 64, DataSize: 512)]
    public class ActivityPageData : ByteField
    {
        [BytePosition(LSByte: 0, MSByte: 3)]
        public int activity_time;

        [BytePosition(SingleBytePosition: 4)]
        public byte activity_x;

        [BytePosition(SingleBytePosition: 5)]
        public byte activity_y;

        [BytePosition(SingleBytePosition: 6)]
        public byte activity_z;

        [BytePosition(SingleBytePosition: 7)]
        public byte temperature;
    }
}
