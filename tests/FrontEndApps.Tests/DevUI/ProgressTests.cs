using DevUI.Controls;
using DevUI.UserControls.DataDownload;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.DataSerializers;
using DevUI.UserControls;
using DevUI.WinForms;
using NorleRo.Classes;
using NorleRo.Threading;

namespace FrontEndApps.Tests.DevUI;

public class ProgressTests
{
    // A job that throws ends its batch; the batches queued after it must still run and complete.
    [Fact]
    public void BatchAfterAThrowingJobStillCompletes()
    {
        var collector = new ProgressCollector(() => { });
        var first = collector.Queue(
            new[] { new NamedTask(() => throw new InvalidOperationException("job failed"), "failing") },
            _ => { }, _ => { });
        var ran = false;
        var second = collector.Queue(
            new[] { new NamedTask(() => { ran = true; return Task.FromResult<Failable>(Failable.Ok()); }, "next") },
            _ => { }, _ => { });

        var deadline = DateTime.UtcNow.AddSeconds(5);
        while (!second.HasCompleted && DateTime.UtcNow < deadline)
            Thread.Sleep(20);

        Assert.True(first.HasCompleted);
        Assert.True(second.HasCompleted);
        Assert.True(ran);
    }

    // A progress that starts halfway through a larger range: the bar shows the part done within
    // the range, not the absolute position.
    [Fact]
    public void ProgressWithANonZeroStartFillsTheBarByThePartDone()
    {
        var panel = new Panel();
        var component = new ProgressBarComponent(panel);

        component.SetProgress(new Progress { Start = 50, Current = 60, End = 100 });

        Assert.Equal((10, 50), panel.Shown);
        Assert.Equal("20%", panel.ProgressValue.Caption.Text);
    }

    // A download manager for two pages of device data (1024 bytes) counts its progress out of those
    // two pages and can download.
    [Fact]
    public void DownloadProgressCountsThePagesOfTheDeviceData()
    {
        var data = new DRANOVEXDeviceData(1, VASDataType.DEVICE, IDataDeserializer.Empty, new ByteArray(new byte[1024]));
        var manager = new DataDownloadManager(null!, DRANOVEXDevice.UNDEFINED, data, null!);

        Assert.True(manager.CanDownload);
        Assert.Equal(2, manager.Progress.LastElement.TotalPosition);
    }

    class Panel : IProgressBarPanel
    {
        public (int value, int total) Shown { get; private set; }
        public ILabel ProgressInfo { get; } = new RTA.StatusBarTests.Label();
        public ILabel ProgressValue { get; } = new RTA.StatusBarTests.Label();
        public void SetProgress(int value, int total) => Shown = (value, total);
    }
}
