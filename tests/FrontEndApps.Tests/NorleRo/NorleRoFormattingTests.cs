using NorleRo.Formating;

namespace FrontEndApps.Tests.NorleRo;

public class NorleRoFormattingTests
{
    // 008's backup files and folders and 009's info files are named with this stamp: a morning and
    // an afternoon backup of the same day must not get the same name.
    [Fact]
    public void FileTimeStampTellsMorningFromAfternoon()
    {
        var morning = new DateTime(2024, 5, 6, 1, 0, 0);
        var afternoon = new DateTime(2024, 5, 6, 13, 0, 0);

        Assert.Equal("20240506130000", afternoon.ToDRANOVEXFileTime());
        Assert.NotEqual(morning.ToDRANOVEXFileTime(), afternoon.ToDRANOVEXFileTime());
    }

    // 009's drop-off settings read a bare hour from the Hours box: "24" is one day.
    [Fact]
    public void BareHourTwentyFourIsOneDay()
    {
        Assert.Equal(TimeSpan.FromDays(1), "24".ParseAsTimeSpan());
    }
}
