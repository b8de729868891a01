/*
 * Describes the byte layout of a temperature data page: a sector minimum of 128 pages, fields
 * mapped to byte positions, and a nested bit layout for samples.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Models;

[SectorSize(MinAmountPages: 128)]
public class TemperaturePageData : ByteField
{
    [BytePosition(LSByte: 0, MSByte: 3)]
    public int vit_time;
    [BytePosition(SingleBytePosition: 4)]
    public byte extra_info;
    [BytePosition(SingleBytePosition: 5)]
    public byte data_page_number;
    [BytePosition(LSByte: 7, MSByte: 6)]
    public UInt16 record_intervall;
    /// <summary>
    /// Spans bytes 8 through 127 inclusive, which is 120 bytes.
    /// </summary>
    [BytePosition(LSByte: 8, MSByte: 127)]
    public NorleRo.Classes.ByteArray samples;

    public class Samples
    {
        /// <summary>
        /// The three widths sum to 28 bits per entry: 12 + 12 + 4.
        /// </summary>
        [BitCount(12)]
        public int temperature_n0;
        [BitCount(12)]
        public int temperature_n1;
        [BitCount(4)]
        [Reserved]
        public int reserved;
    }
}
