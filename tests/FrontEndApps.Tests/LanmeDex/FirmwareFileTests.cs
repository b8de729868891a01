/*
 * Checks how firmware binaries are validated and matched to devices. A synthetic 1024-byte image
 * with a hand-built footer goes through Firmware.Validate, which must read the name and version,
 * embed a CRC and reject bad sizes, footers and dates. FirmwareClassValidation maps a device's
 * type and PCB major to a firmware class. In strict mode it refuses binaries of another class or
 * boards it has no class for. The strict flag is static, so the test that sets it restores it in a
 * finally block.
 */
using LanmeDex;
using LanmeDex.FirmwareFiles;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Types;

namespace FrontEndApps.Tests.LanmeDex;

/// <summary>
/// A firmware binary ends in a 32-byte footer (class, version, date, version number, description,
/// CRC, inverted CRC, reserved 0xFF). Validating a binary reads that footer and writes the CRC of
/// everything but the last 16 bytes into it, so the device and the footer reader agree on it.
/// </summary>
public class FirmwareFileTests
{
    /// <summary>
    /// Fills the 992 bytes before the footer with a repeating pattern (i * 7, truncated to a byte);
    /// the parameters let single tests break the month, the year or the reserved bytes.
    /// </summary>
    static byte[] Binary(byte year = 24, byte month = 5, byte reserved = 0xFF)
    {
        var bytes = new byte[1024];
        for (int i = 0; i < 992; i++) bytes[i] = (byte)(i * 7);
        var footer = new byte[32];
        footer[0] = 0x03; footer[1] = 0x01;                   // VertexPlusV1
        footer[2] = year; footer[3] = month; footer[4] = 17;    // 2024-05-17
        footer[5] = 1; footer[6] = 2; footer[7] = 3;          // version 1.2.3
        "Release1"u8.ToArray().CopyTo(footer, 8);
        // Bytes 20 to 31 include the CRC fields as well as the reserved area, so the reserved
        // argument sets all twelve of them.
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
        // The CRC of the unmodified binary equals the embedded one: it skips the last 16 bytes,
        // where the CRC is written, so embedding it does not change it.
        Assert.Equal(Firmware.IgnoreLast16CompilerBytesCRC(Binary()), fw.CRC);

        var footer = ByteField.CreateConstructor<FirmwareFooter>().Value
            .DeserializeByteField<FirmwareFooter>(fw.Payload.Last(FirmwareFooter.Size), out _).Value;
        Assert.Equal(fw.CRC, footer.CRC);
        // The inverted CRC is the CRC XOR 0xFFFF, compared as a short.
        Assert.Equal((short)(fw.CRC ^ 0xFFFF), footer.InvertedCRC);
    }

    [Fact]
    public void BinariesOfTheWrongSizeOrWithAnUnreadableOrFutureDatedFooterAreRejected()
    {
        Assert.Equal("Not a valid Firmware array", Firmware.Validate(Binary()[..1000]).Message);
        Assert.Equal("Footer parse error", Firmware.Validate(Binary(month: 13)).Message);
        // Year 99 fails the date check only when the reserved bytes are not all 0xFF.
        Assert.Equal("Footer content error", Firmware.Validate(Binary(year: 99, reserved: 0)).Message);
        Assert.True(Firmware.Validate(Binary(year: 99)).Success); // reserved bytes all 0xFF: the date is not checked
    }

    static DRANOVEXDevice Device(DRANOVEXDeviceType type, int pcbMajor)
    {
        var device = DRANOVEXDevice.Mock(type, CommType.USB);
        device.SoftwareIdentifier = new SoftwareIdentifier(5) { PCB = new PCBType(type, new VersionNumber(pcbMajor, 0, 0)) };
        return device;
    }

    [Theory]
    [InlineData(DRANOVEXDeviceType.Vertex_Plus_Iridium, 1, FirmwareClass.VertexPlusV1)]
    [InlineData(DRANOVEXDeviceType.Vertex_Plus_GSM, 3, FirmwareClass.VertexPlusV1)]   // one class for PCB majors 1 to 4
    [InlineData(DRANOVEXDeviceType.Vertex_Lite_Iridium, 7, FirmwareClass.VertexLiteV1)]
    [InlineData(DRANOVEXDeviceType.Vertex_Motion, 2, FirmwareClass.VertexMotionV2)]
    public void ADeviceGetsTheFirmwareClassOfItsTypeAndPcbMajor(DRANOVEXDeviceType type, int pcbMajor, FirmwareClass expected)
    {
        Assert.Equal(expected, new FirmwareClassValidation().GetFirmwareClass(Device(type, pcbMajor)).Value);
    }

    [Fact]
    public void StrictValidationRejectsFirmwareOfAnotherClassOrForAnUnknownBoard()
    {
        // StrictValidation is static and shared across tests, so the finally block resets it even
        // if an assert throws.
        FirmwareClassValidation.StrictValidation = true;
        try
        {
            var validation = new FirmwareClassValidation();
            Assert.True(validation.ValidateFirmware(Device(DRANOVEXDeviceType.Vertex_Plus_Iridium, 2), Binary()).Success);
            Assert.Equal("Invalid Firmware VertexPlusV1, expected SolexV1",
                validation.ValidateFirmware(Device(DRANOVEXDeviceType.Solex, 1), Binary()).Message);
            // PCB major 5 has no class for this device type in the rows above, and strict
            // validation refuses it.
            Assert.False(validation.ValidateFirmware(Device(DRANOVEXDeviceType.Vertex_Plus_Iridium, 5), Binary()).Success);
        }
        finally
        {
            FirmwareClassValidation.StrictValidation = false;
        }
    }
}
