namespace LanmeDex.Data
{
    using LanmeDex.DataModel;
    using LanmeDex.Types.Attributes;
    using NorleRo.Classes;
    using NorleRo.Serializers;

    [SectorSize(pageSize: 64, dataSize: 512)]
    public class AccPageData : ByteField
    {
        /// <summary>
        /// All offsets are inclusive, so bytes 0 to 3 hold four bytes.
        /// </summary>
        [BytePosition(position: 0, position2: 3)]
        public int time;

        /// <summary>
        /// This covers four bytes but is declared as a short.
        /// </summary>
        [BytePosition(position: 4, position2: 7)]
        public short runtime;

        [BytePosition(position: 8, position2: 9)]
        public short rtc_counter;

        [BytePosition(position: 10)]
        public byte sample_rate_value;

        [BytePosition(position: 11)]
        public byte temperature;

        [BytePosition(position: 12, position2: 13)]
        [Reserved]
        public short reserved;

        /// <summary>
        /// 498 bytes of samples at 3 bytes each give 166 whole samples.
        /// </summary>
        [BytePosition(position: 14, position2: 511)]
        public ByteArray Samples;

        public class Sample : ByteField
        {
            /// <summary>
            /// Each axis is one unsigned byte, from 0 to 255.
            /// </summary>
            [BytePosition(position: 0)]
            public byte Acc_X;

            [BytePosition(position: 1)]
            public byte Acc_Y;

            [BytePosition(position: 2)]
            public byte Acc_Z;
        }
    }
}
