using DallaDex.Classes;
using DallaDex.Communication;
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
}
