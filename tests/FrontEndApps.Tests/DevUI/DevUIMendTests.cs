using DevUI.Controls;
using NorleRo.Classes;
using NorleRo.Threading;

namespace FrontEndApps.Tests.DevUI;

public class DevUIMendTests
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
}
