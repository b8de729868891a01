/*
 * Describes a 512-byte VIT page: an 8-byte header followed by 504 bytes of samples, which VITData
 * cuts into 12-byte Sample chunks.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data;

[PageSize(512)]
public class VITPageData : ByteField
{
    [BytePosition(0, 3)]
    public int vit_time;
    [BytePosition(4)]
    [Reserved]
    public byte extra_info;
    [BytePosition(5)]
    public byte data_page_number;
    [BytePosition(6, 7)]
    public short record_intervall;
    [BytePosition(8, 511)]
    public ByteArray Samples;

    /// <summary>
    /// Fields are sized by ByteCount in declaration order, 12 bytes in total: four 2-byte
    /// temperatures, then four activity bytes.
    /// </summary>
    public class Sample : ByteField
    {
        [ByteCount(2)]
        public short temp_0;
        [ByteCount(2)]
        public short temp_1;
        [ByteCount(2)]
        public short temp_2;
        [ByteCount(2)]
        public short temp_3;
        [ByteCount(1)]
        public byte act_value_0;
        [ByteCount(1)]
        public byte act_value_1;
        [ByteCount(1)]
        public byte act_value_2;
        [ByteCount(1)]
        public byte act_value_3;
    }
}
