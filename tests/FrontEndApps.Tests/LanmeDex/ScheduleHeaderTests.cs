using LanmeDex.Schedules;

namespace FrontEndApps.Tests.LanmeDex;

/// <summary>
/// The GPS schedule header keeps the skip-count flag in bit 7 of the length's high byte.
/// </summary>
public class ScheduleHeaderTests
{
    [Fact]
    public void GpsHeader_FlagAndLength_ShareTheHighByte_WithoutLeakingIntoEachOther()
    {
        var header = new ModelFields.GPSFields.Header { PayloadLength = 0x0123 };
        header.HasSkipCount = true;

        Assert.Equal(0x81, header.Length_MSB_SkipCount);
        Assert.Equal(0x23, header.Length_LSB);
        Assert.True(header.HasSkipCount);
        Assert.Equal(0x0123, header.PayloadLength);

        header.HasSkipCount = false;
        Assert.Equal(0x01, header.Length_MSB_SkipCount);
        Assert.Equal(0x0123, header.PayloadLength);
    }
}
