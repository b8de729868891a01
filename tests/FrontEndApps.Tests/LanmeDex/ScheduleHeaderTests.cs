/*
 * Checks the GPS schedule model: the header packs a flag into bit 7 of the payload length's high
 * byte without disturbing the length, a rule with a skip count survives a
 * serialize-then-deserialize round trip, and a buffer of only 0xFF bytes is reported as a failed
 * read.
 */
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
        // 0x0123 splits into high byte 0x01 and low byte 0x23, so only the high byte shares room
        // with the flag.
        var header = new ModelFields.GPSFields.Header { PayloadLength = 0x0123 };
        header.HasSkipCount = true;

        // Flag bit 7 over high byte 0x01 gives 0x80 | 0x01 = 0x81, while the low byte and the
        // read-back length stay as set.
        Assert.Equal(0x81, header.Length_MSB_SkipCount);
        Assert.Equal(0x23, header.Length_LSB);
        Assert.True(header.HasSkipCount);
        Assert.Equal(0x0123, header.PayloadLength);

        // Clearing the flag must drop only bit 7 and leave 0x01 in the high byte.
        header.HasSkipCount = false;
        Assert.Equal(0x01, header.Length_MSB_SkipCount);
        Assert.Equal(0x0123, header.PayloadLength);
    }

    [Fact]
    public void GpsScheduleWithASkipCountIsReadBackAsWritten()
    {
        var rule = new Schedule.Rule
        {
            StartTime = new DateOnly(2024, 1, 1), EndTime = new DateOnly(2024, 2, 1), PeriodLength = 7, SkipCount = 2,
            Sequences = [new() { Offset = TimeSpan.FromMinutes(60), Duration = TimeSpan.FromMinutes(30), FixRate = TimeSpan.FromSeconds(120) }]
        };
        var schedule = new GPSSchedule { Rules = [rule] };

        // DeserializeData reads the bytes SerializeData produced, and its Value is cast back to
        // GPSSchedule; Assert.Single also requires exactly one rule to come back.
        var read = Assert.Single(((GPSSchedule)schedule.DeserializeData(schedule.SerializeData(schedule)).Value).Rules);

        // The int? cast gives the expected tuple the same element types as the one built from the
        // read rule.
        Assert.Equal((rule.StartTime, rule.EndTime, 7, (int?)2), (read.StartTime, read.EndTime, read.PeriodLength, read.SkipCount));
        Assert.Equal(TimeSpan.FromSeconds(120), Assert.Single(read.Sequences).FixRate);
    }

    [Fact]
    public void AnErasedGpsScheduleReadsAsAFailure()
    {
        var erased = new global::NorleRo.Classes.ByteArray(Enumerable.Repeat((byte)0xFF, 16));

        // Sixteen 0xFF bytes must give Success false rather than a schedule.
        Assert.False(new GPSSchedule().DeserializeData(erased).Success);
    }
}
