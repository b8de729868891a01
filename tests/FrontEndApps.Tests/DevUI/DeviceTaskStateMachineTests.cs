/*
 * Drives DeviceTaskStateMachine against a TaskPanel in two cases. In the first, a stream fails
 * while auto retry is off, and the panel must offer an enabled "Retry". In the second, a task
 * fails once and then succeeds, and the Start caption must reach "Ok".
 */
using DallaDex.Processing;
using DevUI.UserControls;
using DevUI.WinForms;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

namespace FrontEndApps.Tests.DevUI;

public class DeviceTaskStateMachineTests
{
    // A failed task without auto retry offers the manual Retry; with auto retry (the default) the
    // task is retried by itself and its success ends in Done.
    [Fact]
    public void AFailedTaskIsRetriedByHandOrByItselfAsAutoRetrySays()
    {
        var manual = new TaskPanel();
        var failing = new DeviceStream(IEventSource.Create("test"), IDeviceIdentifier.UNDEFINED);
        // The machine is not kept; the test reads only what it writes to the panel.
        _ = new DeviceTaskStateMachine(manual, failing) { EnableAutoRetry = false };
        failing.SetFailed(new Exception("write failed"));
        Assert.Equal(("Retry", true), (manual.Start.Caption.Text, manual.Start.IsEnabled));

        var auto = new TaskPanel();
        var runs = 0;
        var task = new CompletableTask(IEventSource.Create("test"),
            () => Task.FromResult(++runs == 1 ? (Failable)new Exception("write failed") : Failable.Ok()));
        _ = new DeviceTaskStateMachine(auto, new DeviceStream(IEventSource.Create("test"), IDeviceIdentifier.UNDEFINED).Start(task));
        task.Start();
        // The caption is polled every 20 ms for up to 5 seconds because the retry can finish after
        // Start returns.
        var deadline = DateTime.UtcNow.AddSeconds(5);
        while (auto.Start.Caption.Text != "Ok" && DateTime.UtcNow < deadline)
            Thread.Sleep(20);
        Assert.Equal("Ok", auto.Start.Caption.Text);
    }

    class TaskPanel : ITaskControl
    {
        public IButton Start { get; } = new Button();
        public IButton Abort { get; } = new Button();
        public ILabel Info { get; } = new RTA.StatusBarTests.Label();
    }

    class Button : RTA.StatusBarTests.Label, IButton { }
}
