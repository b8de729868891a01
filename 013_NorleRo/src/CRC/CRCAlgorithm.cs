/*
 * Computes a 16-bit CRC with polynomial 0x1021, a zero start value and no final XOR, and exposes
 * it as a CRCAlgorithm delegate plus extension helpers. AppendDefaultCRC writes the checksum
 * little-endian after the data, and CheckCRC compares a recomputed checksum with a given one.
 * AddHeader wraps an algorithm so that a frame loses its trailing two bytes and gains a fixed
 * header before the checksum is calculated.
 */
using NorleRo.Classes;
using NorleRo.Extensions;

namespace NorleRo.CRC;

public static class CRCAlgorithms
{
    public static CRCAlgorithm CRC16CCITT
    {
        get => (input) => CRC16CCITTAlgorithm.calculateCRC(0x1021, input);
    }

    public static CRCAlgorithm IncludeHeader(ByteArray header)
    {
        // The wrapped delegate always uses CRC16CCITT: header plus the input minus its last two
        // bytes is checksummed, and inputs of two bytes or fewer yield 0.
        return (input) => CRCHelper.AddHeader(header, CRC16CCITT).Invoke(input);
    }

    public static ByteArray AppendDefaultCRC(ByteArray array)
    {
        var crc = CRC16CCITT(array);
        // The checksum goes after the data low byte first, so 0x1021 appends 0x21 then 0x10.
        var appended = crc.ToByteArray(Endian.Little);

        return array.Concat(appended);
    }

    public static short CalculateCRC(this byte[] self)
    {
        return CRC16CCITT((ByteArray)self);
    }

    /// <summary>
    /// Just calls CRC16 CCITT
    /// </summary>
    /// <param name="self"></param>
    /// <returns></returns>
    public static short CalculateCRC(this ByteArray self)
    {
        return CRC16CCITT(self);
    }

    public static bool CheckCRC(this ByteArray self, short crc)
    {
        return CRCAlgorithms.CalculateCRC(self) == crc;
    }
}

public class CRC16CCITTAlgorithm
{
    public static short calculateCRC(short polynomial, ByteArray input)
    {
        int crc_16 = 0x0000;

        foreach (var val in input.ToArray())
        {
            // The byte enters the high half of the register; each of the eight steps shifts left
            // and XORs the polynomial when bit 15 was set before the shift. For the single byte
            // 0x01 the register reaches 0x8000 after seven shifts, and the eighth gives 0x0000 ^
            // 0x1021 = 0x1021.
            crc_16 = crc_16 ^ (val << 8);
            for (int bit = 0; bit < 8; bit++)
            {
                Boolean bit15 = (crc_16 & 0x8000) > 0;
                CRCshiftLeft(ref crc_16);
                if (bit15)
                {
                    crc_16 ^= polynomial;
                }
            }
        }

        // Results of 0x8000 or more come back as negative shorts.
        return (short)crc_16;
    }

    private static void CRCshiftLeft(ref int crc)
    {
        crc = crc << 1;
        // Masking keeps the register to 16 bits, so the bit-15 test in the next step sees the
        // right bit.
        crc = crc & 0xffff;
    }


}

public static class CRCHelper
{
    public static CRCAlgorithm AddHeader(ByteArray Header, CRCAlgorithm algorithm)
    {
        return (input) =>
        {
            if (input.Length <= 2)
                return 0x0000;

            var _ = input.Take(2).ToShort(Endian.Little);

            var oriNoCRC = input.Slice(0, input.Length - 2);

            var newIncludedHeader = Header.Concat(oriNoCRC);

            return algorithm(newIncludedHeader);
        };
    }
}
