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
}
