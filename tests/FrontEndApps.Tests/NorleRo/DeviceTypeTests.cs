/*
 * Checks the device-type helpers: categories read from an attribute on each enum value, queries
 * that require all or any of a set of categories, the names of two placeholder values, and a
 * friendly name for a type code the enum lacks.
 */
using NorleRo.Types;

namespace FrontEndApps.Tests.NorleRo;

public class DeviceTypeTests
{
    [Fact]
    public void CategoriesComeFromTheDeviceCategoryAttribute()
    {
        Assert.Equal(new[] { DRANOVEXDevCat.Survey, DRANOVEXDevCat.Iridium }, DRANOVEXDeviceType.Survey_Iridium.GetDeviceCategories());
        Assert.Empty(DRANOVEXDeviceType.UNDEFINED.GetDeviceCategories());

        // FindAndMatches needs every listed category, so the Globalstar survey type is left out,
        // while FindOrMatches accepts a type that has any one of them.
        var surveyIridium = DeviceTypeQuery.FindAndMatches(new[] { DRANOVEXDevCat.Survey, DRANOVEXDevCat.Iridium });
        Assert.Contains(DRANOVEXDeviceType.Survey_Iridium, surveyIridium);
        Assert.DoesNotContain(DRANOVEXDeviceType.Survey_Globalstar, surveyIridium);
        Assert.Contains(DRANOVEXDeviceType.Survey_Globalstar, DeviceTypeQuery.FindOrMatches(new[] { DRANOVEXDevCat.Globalstar }));
    }

    [Fact]
    public void TheCollarPlaceholderIsNamedCollarAndTheHandheldOneIsNot()
    {
        Assert.Equal("Collar", DRANOVEXDeviceType.SOME_COLLAR_DEVICE.GetName());
        Assert.NotEqual("Collar", DRANOVEXDeviceType.SOME_HHT_DEVICE.GetName());
    }

    [Fact]
    public void ADeviceOfATypeCodeTheEnumLacksStillGetsANameWithItsID()
    {
        // 0x7FFF is cast straight to the enum, and the friendly name must still end with the ID
        // 1234.
        var device = new DeviceIdentifier(1234, (DRANOVEXDeviceType)0x7FFF, CommType.UHF);

        Assert.EndsWith("1234", device.FriendlyName());
    }
}
