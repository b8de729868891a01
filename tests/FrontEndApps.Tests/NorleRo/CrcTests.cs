/*
 * Checks CRC-16 CCITT against the standard check string "123456789": the implementation seeded
 * with zero or 0xFFFF, the default algorithm, how it appends its value to a frame low byte first,
 * how data is checked against a value, and the header variant for packets ending in a CRC slot.
 */
using System.Text;
using NorleRo.Classes;
using NorleRo.CRC;

namespace FrontEndApps.Tests.NorleRo;

public class CrcTests
{
    static readonly byte[] check = Encoding.ASCII.GetBytes("123456789");

    [Fact]
    public void Crc16CcittImplementationStartsFromItsInitialValue()
    {
        // CRC-16/XMODEM (register from zero) and CRC-16/CCITT-FALSE (register from 0xFFFF) check values.
        Assert.Equal(unchecked((short)0x31C3), new CRC16CCITT_Implementation(0, 0x1021).calculateCRC(check));
        Assert.Equal(unchecked((short)0x29B1), new CRC16CCITT_Implementation(unchecked((short)0xFFFF), 0x1021).calculateCRC(check));
    }

    [Fact]
    public void DefaultCrcIsAppendedLowByteFirstAndChecked()
    {
        ByteArray data = check;
        var crc = CRCAlgorithms.CRC16CCITT(data);
        Assert.Equal(unchecked((short)0x31C3), crc);

        var framed = CRCAlgorithms.AppendDefaultCRC(data);
        Assert.Equal(data.Length + 2, framed.Length);
        // The value 0x31C3, appended low byte first, becomes 0xC3 then 0x31 after the data.
        Assert.Equal(0xC3, framed[data.Length]);
        Assert.Equal(0x31, framed[data.Length + 1]);

        Assert.True(data.CheckCRC(crc));
        Assert.False(((ByteArray)Encoding.ASCII.GetBytes("123456780")).CheckCRC(crc));
    }

    [Fact]
    public void HeaderCrcCoversHeaderAndDataWithoutTheTrailingCrc()
    {
        ByteArray header = new byte[] { 0x12, 0x34 };
        var withHeader = CRCAlgorithms.IncludeHeader(header);
        // The two trailing zero bytes are the CRC slot, which the header CRC leaves out.
        ByteArray packet = new byte[] { 0xAA, 0xBB, 0xCC, 0x00, 0x00 };

        Assert.Equal(CRCAlgorithms.CRC16CCITT(new byte[] { 0x12, 0x34, 0xAA, 0xBB, 0xCC }), withHeader(packet));
        // A two-byte packet is all CRC slot with no data, and the test expects zero for it.
        Assert.Equal(0, withHeader(new byte[] { 0x01, 0x02 }));
    }
}
