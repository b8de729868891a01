/*
 * Declares the 512-byte accelerometer page: a 14-byte header of time, runtime, RTC counter, rate
 * code, temperature and a reserved word, followed by raw samples.
 */
namespace LanmeDex.Data
{
    using LanmeDex.DataModel;
    using LanmeDex.Types.Attributes;
    using NorleRo.Classes;

    [SectorSize(MinAmountPages: 64, DataSize: 512)]
    public class AccPageData : ByteField
    {
        [BytePosition(LSByte: 0, MSByte: 3)]
        public int time;

        [BytePosition(LSByte: 4, MSByte: 7)]
        public int runtime;

        [BytePosition(LSByte: 8, MSByte: 9)]
        public short rtc_counter;

        [BytePosition(SingleBytePosition: 10)]
        public byte sample_rate_value;

        /// <summary>
        /// Stored unsigned; readers cast it to sbyte.
        /// </summary>
        [BytePosition(SingleBytePosition: 11)]
        public byte temperature;

        [BytePosition(LSByte: 12, MSByte: 13)]
        [Reserved]
        public short reserved;

        /// <summary>
        /// Bytes 14 to 511 give 498 bytes, which hold exactly 166 three-byte X/Y/Z samples.
        /// </summary>
        [BytePosition(LSByte: 14, MSByte: 511)]
        public ByteArray Samples;

        public class Sample : ByteField
        {
            [BytePosition(SingleBytePosition: 0)]
            public byte Acc_X;

            [BytePosition(SingleBytePosition: 1)]
            public byte Acc_Y;

            [BytePosition(SingleBytePosition: 2)]
            public byte Acc_Z;
        }
    }
}
