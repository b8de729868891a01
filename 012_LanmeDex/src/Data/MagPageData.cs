/*
 * Magnetometer page of 512 bytes: a 14-byte header followed by sample bytes. The sample bytes are
 * split into 6-byte Sample records, each holding three signed axis values.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data
{
    [SectorSize(64, 512, 0)]
    public class MagPageData : ByteField
    {
        [BytePosition(0, 3)] public int time;
        [BytePosition(4, 7)] public int runtime;
        [BytePosition(8, 9)] public short rtc_counter;
        [BytePosition(10)] public byte sample_rate_value;
        [BytePosition(11)] public byte temperature;
        [BytePosition(12)] public byte dataType;
        [BytePosition(13), Reserved] public byte reserved;
        [BytePosition(14, 511)] public ByteArray Samples;

        /// <summary>
        /// Each sample takes six bytes, one short per axis, and MagData.MagSample reads it.
        /// </summary>
        public class Sample:ByteField { 
            [BytePosition(0, 1)] public short Magnometer_X;
            [BytePosition(2, 3)] public short Magnometer_Y;
            [BytePosition(4, 5)] public short Magnometer_Z;
        }
    }


}
