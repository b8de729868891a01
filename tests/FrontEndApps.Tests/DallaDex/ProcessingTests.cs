using DallaDex.Classes;
using DallaDex.Communication;
using DallaDex.DataInterpreters.RangeSampler;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Classes;
using Defs = LanmeDex.Parameters.ParameterDefinitions.SYSTEM;

namespace FrontEndApps.Tests.DallaDex;

public class ProcessingTests
{
    static Parameter<ParameterValue> withValue(Parameter p, params byte[] data)
        => new(p, new ParameterValue(new ByteArray(data), ""));

    static byte[] valueOf(ParameterList list, Parameter p)
        => list.Single(x => x.ID == p.ID).Value.Data.ToArray();

    // The configuration file prints the merged list: a set user value replaces the factory value,
    // a blank (all 0xFF) user value keeps the factory one, and is listed only where no factory
    // value exists.
    [Fact]
    public void ConfigFileMergeLetsOnlySetUserValuesOverrideFactory()
    {
        var factory = new ParameterList(false);
        factory.Add(withValue(Defs._01_ProductionNumber, 1, 2, 3, 4), withValue(Defs._04_CollarID, 5, 6, 7, 8));
        var user = new ParameterList(true);
        user.Add(withValue(Defs._01_ProductionNumber, 9, 9, 9, 9),
                 withValue(Defs._04_CollarID, 0xFF, 0xFF, 0xFF, 0xFF),
                 withValue(Defs._06, 0xFF));

        var merged = new TelemetryFilePrinter().MergeUserWithFactory(new DeviceTelemetry(factory, user));

        Assert.Equal(3, merged.Count);
        Assert.Equal(new byte[] { 9, 9, 9, 9 }, valueOf(merged, Defs._01_ProductionNumber));
        Assert.Equal(new byte[] { 5, 6, 7, 8 }, valueOf(merged, Defs._04_CollarID));
        Assert.Equal(new byte[] { 0xFF }, valueOf(merged, Defs._06));
    }

    // A range sampler builds its record's page from the record type's page layout.
    [Fact]
    public void RangeSamplerSamplesWithTheRecordsPageLayout()
    {
        Assert.Null(Record.Exception(() => new MagDataSampler().Sample(new ByteArray(new byte[512]))));
    }

    // The reception test rates only the dot (0x55) and dash (0xAA) bytes of the window, a tie goes
    // to the dot, other bytes lower the share, and every byte counts toward the total.
    [Theory]
    [InlineData(new byte[] { 0x55, 0xAA, 0xAA, 0xAA }, 0xAA, 75.0)]
    [InlineData(new byte[] { 0xAA, 0x55 }, 0x55, 50.0)]
    [InlineData(new byte[] { 0x55, 0x00, 0x13, 0x00 }, 0x55, 25.0)]
    public void ReceptionAnalyzerRatesDotOrDashShareOfWindow(byte[] received, byte value, double percent)
    {
        var analyzer = new global::DallaDex.Processing.ReceptionAnalyzer();
        var report = new global::DallaDex.Processing.ReceptionReport();
        foreach (var b in received)
            report = analyzer.Analyze(b);

        Assert.Equal(value, report.Value);
        Assert.Equal(percent, report.Precent, 3);
        Assert.Equal(received.Length, report.TotalByteCount);
    }
}
