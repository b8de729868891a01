using DallaDex.Configuration.Devices;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.FileSystem;
using LanmeDex.Parameters;
using NorleRo.Classes;
using NorleRo.Types;
using static LanmeDex.Parameters.SerializerFeatures;

namespace FrontEndApps.Tests.LanmeDex;

/// <summary>
/// The parameter definitions the programs name (PriroroDtos.Generated, read through ParameterLookup).
/// </summary>
public class ParameterDefinitionTests
{
    /// <summary>
    /// Entries of the drop-off sample in 009 DeviceExampleTelemetry, read as a device reports them.
    /// </summary>
    static ParameterList dropOffSample() => new ParameterListCodeDump
    {
        (259, ByteArray.Create(4, 2, 18, 4)),
        (260, ByteArray.Create(188, 4, 0, 0)),
        (264, ByteArray.Create(21, 5, 11, 1, 1, 8)),
        (4099, ByteArray.Create(2)),
        (4100, ByteArray.Create(112, 170, 49, 44)),
        (4101, ByteArray.Create(0, 40, 229, 1)),
    }.ToParameterList();

    [Fact]
    public void SoftwareIdentifierReadsDeviceIdPcbTypeAndFirmwareVersionFromTheDropOffSample()
    {
        var identifier = new SoftwareIdentifier(dropOffSample());

        Assert.Equal(1212u, identifier.DeviceID);
        Assert.Equal(DRANOVEXDeviceType.DropOff_UHF, identifier.PCB.DeviceType);
        Assert.Equal(new VersionNumber(1, 1, 8), identifier.FirmwareVersion);
    }

    /// <summary>
    /// The settings look their parameters up by definition, so the definition's ID must be the
    /// list's ID.
    /// </summary>
    [Fact]
    public void DropOffSettingsReadTheReleaseModeFromTheDropOffSample()
    {
        var settings = DropOffUserSettings.FromParameters(dropOffSample());
        // Times are read in the byte order the device writes them (little endian): 368 days, and an
        // absolute time in June 2023, in the sample.
        Assert.Equal((DropOffUserSettings.mode.Relative, TimeSpan.FromDays(368), 2023), (settings.Mode, settings.RelativeTime, settings.AbsoluteTime?.Year));
    }

    /// <summary>
    /// Through the parameter's own serializer.
    /// </summary>
    [Fact]
    public void ADeviceTimeEncodesToTheDefinedLengthAndDecodesBack()
    {
        var deviceTime = ParameterTable.SYSTEM._05_Device_Time;
        var serializer = (IntermediateSerializer<DateTime>)deviceTime.ValueDefinition.Serializer;
        var time = new DateTime(2024, 3, 5, 12, 30, 15);

        var bytes = serializer.Intermediate.Encode(time);

        Assert.Equal(deviceTime.ValueDefinition.Length, bytes.Length);
        Assert.Equal(time, serializer.Intermediate.Decode(bytes));
    }

    /// <summary>
    /// A parameter tree holds the chosen parameters under the groups they sit in in the lookup tree.
    /// </summary>
    [Fact]
    public void AParameterTreeHoldsTheParameterUnderItsGroups()
    {
        var deviceTime = ParameterTable.SYSTEM._05_Device_Time;

        var tree = new global::LanmeDex.Types.ParameterTreeQuery().FromParameter([deviceTime]).ToList();

        var node = Assert.Single(tree, n => n.HasValue);
        Assert.Equal(deviceTime.ID, node.ID);
        Assert.Contains(tree, n => n.ID == node.Parent && !n.HasValue);
    }

    static ParameterSerializerBase frequency => ParameterTable.UHF_COMMUNICATION._02_Receive_Frequency.ValueDefinition.Serializer;

    /// <summary>
    /// A frequency is stored in hertz and a signal strength with an offset of 128; each is scaled
    /// once on reading and once on writing, and "." and "," both read as the decimal mark.
    /// </summary>
    [Fact]
    public void AFrequencyAndASignalStrengthShowTheTypedValueAndWriteTheSameBytesBack()
    {
        var power = ParameterTable.UHF_COMMUNICATION._03_Transmit_Power.ValueDefinition.Serializer;
        var hertz = ByteArray.Create(0x00, 0x18, 0xDD, 0x19); // 433920000, little endian

        Assert.Equal((433.92.ToString("n3") + " Mhz", "-10 dBm"), (frequency.Deserialize(hertz), power.Deserialize(ByteArray.Create(118))));
        Assert.Equal(hertz, frequency.Serialize(frequency.Deserialize(hertz)).Value);
        Assert.Equal(hertz, frequency.Serialize("433.920").Value);
        Assert.Equal(hertz, frequency.Serialize("433,92").Value);
        Assert.Equal(ByteArray.Create(118), power.Serialize("-10 dBm").Value);
    }

    /// <summary>
    /// The range check sees the typed frequency (100 to 1000 MHz), not the stored hertz, so
    /// 0.0002 MHz (200 Hz) is refused too.
    /// </summary>
    [Fact]
    public void AFrequencyOutsideItsRangeIsRefused()
    {
        Assert.True(frequency.Serialize("2000").Failed(out _));
        Assert.True(frequency.Serialize("0.0002").Failed(out _));
    }
}
