using LanmeDex.FirmwareFiles;
using NorleRo.Classes;

namespace FrontEndApps.Tests.LanmeDex;

/// <summary>
/// A firmware binary ends in a 32-byte footer (class, version, date, version number, description,
/// CRC, inverted CRC, reserved 0xFF). Validating a binary reads that footer and writes the CRC of
/// everything but the last 16 bytes into it, so the device and the footer reader agree on it.
/// </summary>
public class FirmwareFileTests
{
    static byte[] Binary(byte year = 24, byte month = 5, byte reserved = 0xFF)
    {
        var bytes = new byte[1024];
        for (int i = 0; i < 992; i++) bytes[i] = (byte)(i * 7);
        var footer = new byte[32];
        footer[0] = 0x03; footer[1] = 0x01;                   // VertexPlusV1
        footer[2] = year; footer[3] = month; footer[4] = 17;    // 2024-05-17
        footer[5] = 1; footer[6] = 2; footer[7] = 3;          // version 1.2.3
        "Release1"u8.ToArray().CopyTo(footer, 8);
        for (int i = 20; i < 32; i++) footer[i] = reserved;
        footer.CopyTo(bytes, 992);
        return bytes;
    }

    [Fact]
    public void ValidatingABinaryReadsItsFooterAndEmbedsTheCrcWhereTheFooterReadsIt()
    {
        var fw = Firmware.Validate(Binary()).Value;

        Assert.Equal("VertexPlusV1", fw.Name);
        Assert.Equal(new VersionNumber(1, 2, 3), fw.Version());
        Assert.Equal(Firmware.IgnoreLast16CompilerBytesCRC(Binary()), fw.CRC);

        var footer = ByteField.CreateConstructor<FirmwareFooter>().Value
            .DeserializeByteField<FirmwareFooter>(fw.Payload.Last(FirmwareFooter.Size), out _).Value;
        Assert.Equal(fw.CRC, footer.CRC);
        Assert.Equal((short)(fw.CRC ^ 0xFFFF), footer.InvertedCRC);
    }

    [Fact]
    public void BinariesOfTheWrongSizeOrWithAnUnreadableOrFutureDatedFooterAreRejected()
    {
        Assert.Equal("Not a valid Firmware array", Firmware.Validate(Binary()[..1000]).Message);
        Assert.Equal("Footer parse error", Firmware.Validate(Binary(month: 13)).Message);
        Assert.Equal("Footer content error", Firmware.Validate(Binary(year: 99, reserved: 0)).Message);
        Assert.True(Firmware.Validate(Binary(year: 99)).Success); // reserved bytes all 0xFF: the date is not checked
    }
}
