using LanmeDex.DeviceCommands;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Types;

namespace FrontEndApps.Tests.LanmeDex;

/// <summary>
/// The PCB parameter a device reports names its hardware: a two-byte version (minor first) and the
/// two-byte device type (type byte, then class byte).
/// </summary>
public class PcbParameterTests
{
    [Fact]
    public void PcbParameterIsReadIntoVersionAndDeviceTypeAndWrittenBackInTheSameOrder()
    {
        var pcb = new ParamType.PCB();
        ByteArray bytes = new byte[] { 0x02, 0x01, 0x07, 0x01, 0x00, 0x00 };

        var read = pcb.Decode(bytes);

        Assert.Equal(DRANOVEXDeviceType.Vertex_Plus_Iridium, read.DeviceType); // 0x0107
        Assert.Equal(new VersionNumber(1, 2, 0), read.Version);
        Assert.Equal(new byte[] { 0x02, 0x01, 0x07, 0x01 }, pcb.Encode(read).ToArray());
    }

    [Fact]
    public void AnUnknownDeviceTypeCodeReadsAsUndefined()
    {
        Assert.Equal(DRANOVEXDeviceType.UNDEFINED, new ParamType.DeviceType().Decode(new byte[] { 0xEE, 0xEE }));
        Assert.Equal(DRANOVEXDeviceType.UNDEFINED, new ParamType.DeviceType().Decode(new byte[] { 0x07 }));
    }
}

/// <summary>
/// An IP address parameter holds the four parts of the dotted address as bytes, in order.
/// </summary>
public class IpParameterTests
{
    [Fact]
    public void ADottedIpAddressIsWrittenAsItsFourBytesAndShownAsWritten()
    {
        var ip = new ParamType.IP();
        var bytes = ip.Serialize("192.168.1.10").Value;

        Assert.Equal(new byte[] { 192, 168, 1, 10 }, bytes.ToArray());
        Assert.Equal("192.168.1.10", ip.Deserialize(bytes));
    }
}

/// <summary>
/// A device command goes out as a five-byte frame: subsystem, 0xFF, three parameter bytes.
/// </summary>
public class DeviceCommandTests
{
    [Fact]
    public void CommandsAreFramedAndOnlyNonEmptyOnesAreValid()
    {
        var command = new DeviceCommand(0x83, new byte[] { 0x04, 0x00, 0x00 });

        Assert.Equal(new byte[] { 0x83, 0xFF, 0x04, 0x00, 0x00 }, command.Serialize().ToArray());
        Assert.True(command.IsValid);
        Assert.False(new DeviceCommand(0x83, new byte[] { 0x00, 0x00, 0x00 }).IsValid);
        Assert.False(DeviceCommand.Empty.IsValid);
    }

    [Fact]
    public void RunCamSystemCommandsSendTheirOwnCodes()
    {
        var system = global::LanmeDex.DevCommands.DeviceCommandDefinitions.RunCam.System;

        Assert.Equal(new byte[] { 0x81, 0xFF, 0x00, 0x03, 0x00 }, system.ClearResetCounters.Serialize().ToArray());
        Assert.Equal(new byte[] { 0x81, 0xFF, 0x00, 0x04, 0x00 }, system.EreaseUserConfig.Serialize().ToArray());
    }
}

/// <summary>
/// The selection lists offer the byte values the device data read.
/// </summary>
public class SelectionListTests
{
    [Fact]
    public void MortalityStateListNamesTheValuesOfTheMortalityStateRead()
    {
        Assert.Equal(("Dead", "Alive"), (ParaEnums.MortalityState.GetNameOfValue((int)MortalityState.dead), ParaEnums.MortalityState.GetNameOfValue((int)MortalityState.alive)));
    }
}
