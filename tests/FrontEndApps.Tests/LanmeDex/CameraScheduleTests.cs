using LanmeDex.Schedules;

namespace FrontEndApps.Tests.LanmeDex;

/// <summary>
/// A camera schedule is written as a header and its rules, each rule packing its flags into the
/// extended-settings words, and read back from those bytes.
/// </summary>
public class CameraScheduleTests
{
    [Fact]
    public void ScheduleRulesSurviveBeingWrittenAndReadBack()
    {
        var rule = new CameraSchedule.Rule
        {
            cameraScheduleRuleMainTrigger = 1,
            size = 5,
            pictureInterval = 30,
            cameraFormatId = 2,
            videoRecordMode = 3,
            irLightEnabled = true,
            ruleOnlyValidInsideVirtualFence = true,
            ruleOnlyValidVitContactState = true,
        };
        var schedule = new CameraSchedule { Rules = [rule] };
        var bytes = schedule.SerializeData(schedule);

        var read = Assert.Single(((CameraSchedule)new CameraSchedule().DeserializeData(bytes).Value).Rules);

        Assert.Equal((short)5, read.size);
        Assert.Equal((short)30, read.pictureInterval);
        Assert.Equal((short)2, read.cameraFormatId);
        Assert.Equal(3, read.videoRecordMode);
        Assert.True(read.irLightEnabled);
        Assert.True(read.ruleOnlyValidInsideVirtualFence);
        Assert.False(read.ruleOnlyValidOutsideVirtualFence);
        Assert.True(read.ruleOnlyValidVitContactState);
        Assert.False(read.ruleOnlyValidVitExpelledState);
    }
}
