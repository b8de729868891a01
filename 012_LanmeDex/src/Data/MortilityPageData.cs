/*
 * Mortality page layouts: a four-byte time, and an eight-byte form that adds a status byte at 4
 * and a field spanning bytes 5–7.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data
{
    [SectorSize(1, 4096, 0)]
    public class MortilityPageData : ByteField
    {
        [BytePosition(3, 0)]
        public int mortility_time;
    }

    public class MortilityPageData_8Byte : MortilityPageData
    {
        [BytePosition(4)]
        public byte mortility_status;

        [BytePosition(5, 7)]
        public short undefined;
    }
}
