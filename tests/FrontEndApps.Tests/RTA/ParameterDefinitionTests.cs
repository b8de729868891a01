using NorleRo.Types;
using RTA.Simulation;

namespace FrontEndApps.Tests.RTA;

/// <summary>
/// The parameter definitions the programs name, as 009's simulation reads them.
/// </summary>
public class ParameterDefinitionTests
{
    /// <summary>
    /// The sample list throws on a code without a definition; the ID it is given is written in the
    /// byte order the identifier reads.
    /// </summary>
    [Fact]
    public void AVirtualReleaseTransmitterMapsEveryCodeOfItsSampleTelemetry()
    {
        var transmitter = new VirtualReleaseTransmitter(1234);

        Assert.Equal(17, transmitter.Telemetry.Value.Count());
        Assert.Equal(DRANOVEXDeviceType.Release_Transmitter, transmitter.SoftwareIdentifier.PCB.DeviceType);
        Assert.Equal(1234u, transmitter.SoftwareIdentifier.DeviceID);
    }
}
