using NorleRo.Types;

namespace FrontEndApps.Tests.NorleRo;

public class NorleRoMendTestsF
{
    [Fact]
    public void ADeviceOfATypeCodeTheEnumLacksStillGetsANameWithItsID()
    {
        var device = new DeviceIdentifier(1234, (DRANOVEXDeviceType)0x7FFF, CommType.UHF);

        Assert.EndsWith("1234", device.FriendlyName());
    }
}
