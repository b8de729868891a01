using DallaDex.Devices;

namespace FrontEndApps.Tests.DallaDex;

public class DeviceFilterTests
{
    // The registration drops every connected device the filter rejects, so each mode must consult
    // only its own predicate.
    [Fact]
    public void EachModeConsultsOnlyItsOwnPredicate()
    {
        var filter = new Filter<int> { Accept = v => v > 10, Ignore = v => v < 0 };

        Assert.True(filter.IsValid(11));
        Assert.False(filter.IsValid(5));
        Assert.False(filter.IsValid(-1));

        filter.FilterSettings = Filter<int>.Type.Blacklist;
        Assert.True(filter.IsValid(5));
        Assert.False(filter.IsValid(-1));

        filter.FilterSettings = Filter<int>.Type.Disable;
        Assert.True(filter.IsValid(-1));
    }
}
