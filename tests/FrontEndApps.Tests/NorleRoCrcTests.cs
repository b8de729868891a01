using System.Text;
using NorleRo.CRC;

namespace FrontEndApps.Tests;

public class NorleRoCrcTests
{
    [Fact]
    public void Crc16CcittOfTheCheckStringIsTheXmodemCheckValue()
    {
        // CRC-16/XMODEM (polynomial 0x1021, register from zero): check value of "123456789" is 0x31C3.
        var crc = new CRC16CCITT_Implementation(0, 0x1021);
        Assert.Equal(unchecked((short)0x31C3), crc.calculateCRC(Encoding.ASCII.GetBytes("123456789")));
    }
}
