using DallaDex.Configuration.DeviceBuilders;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Types;

namespace FrontEndApps.Tests.DallaDex;

public class CollarListTests
{
    // A transmitter's list holds 6-byte entries (little-endian ID, then the type); a terminal's
    // holds 5-byte entries of which only the ID is read.
    [Fact]
    public void CollarListEntriesAreCutByTheOwnersEntryLength()
    {
        ByteArray transmitterList = new byte[] { 10, 0, 0, 0, 0x04, 0x03, 0x2C, 0x01, 0, 0, 0x04, 0x03 };
        var dropOffs = CollarListBuilder.Deserialize(ReleaseTransmitter.Mock(7), transmitterList);
        Assert.Equal(new uint[] { 10, 300 }, dropOffs.Select(c => c.DeviceID));
        Assert.All(dropOffs, c => Assert.Equal(DRANOVEXDeviceType.Release_Transmitter, c.DeviceType));

        var terminal = new TerminalDevice(new HardwareIdentifier(8, DRANOVEXDeviceType.Handheld_Terminal, CommType.Terminal, new CommIdentifier()), new SoftwareIdentifier(8));
        ByteArray terminalList = new byte[] { 10, 0, 0, 0, 0xFF, 0x2C, 0x01, 0, 0, 0xFF };
        Assert.Equal(new uint[] { 10, 300 }, CollarListBuilder.Deserialize(terminal, terminalList).Select(c => c.DeviceID));
    }
}
