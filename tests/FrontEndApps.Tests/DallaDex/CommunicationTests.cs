using DallaDex.Communication;
using DallaDex.Communication.Data;
using DallaDex.Data;
using DallaDex.Processing;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Types;

namespace FrontEndApps.Tests.DallaDex;

public class CommunicationTests
{
    // A launched task runs at once; a restartable one runs its workload again on Restart.
    [Fact]
    public void LaunchedTaskCompletesWithTheWorkloadsValueAndRestartsWhenAllowed()
    {
        var launcher = new DeviceTaskLauncher();
        var runs = 0;

        var task = launcher.CreateTask<int>(_ => { runs++; return Task.FromResult<Failable<int>>(42); },
                                            "Read", new TaskLauncherOptions { CanRestart = true });

        Assert.Equal(1, runs);
        Assert.True(task.Success);
        Assert.Equal(42, task.Value);
        Assert.False(task.IsRunning);

        task.Restart();
        Assert.Equal(2, runs);
    }

    // A failed one-shot task keeps its error, is disposed and does not run again.
    [Fact]
    public void FailedOneShotTaskKeepsItsErrorAndCannotRestart()
    {
        var launcher = new DeviceTaskLauncher();
        var error = new Exception("no device");
        var runs = 0;

        var task = launcher.CreateTask<int>(_ => { runs++; return Task.FromResult<Failable<int>>(error); },
                                            "Read", TaskLauncherOptions.OneShot);

        Assert.False(task.Success);
        Assert.Same(error, task.Failure.Value);
        Assert.True(task.IsDisposed);

        task.Restart();
        Assert.Equal(1, runs);
    }

    // Killing tracked tasks reaches only those still running.
    [Fact]
    public void TrackersKillOnlyRunningTasks()
    {
        var tracker = new DeviceAccessTracker();
        var running = new DeviceAccessTask<int>();
        running.SetWorkload(() => { }, false);
        running.Start();
        var done = new DeviceAccessTask<int>();
        done.SetWorkload(() => done.SetCompleted(1), false);
        done.Start();

        tracker.Track(running);
        tracker.Track(done);
        tracker.KillRunningTasks();

        Assert.True(running.CancelationRequested);
        Assert.False(done.CancelationRequested);
    }

    // A launcher composite kills the tasks its launchers started that still run. (Run off xUnit's
    // context, which would wait for the never-ending async workload.)
    [Fact]
    public Task LauncherCompositeKillsOnlyRunningTasks() => Task.Run(() =>
    {
        var composite = new DeviceAccessTaskLauncherComposite();
        var launcher = new DeviceTaskLauncher();
        composite.Add(launcher);
        var waiting = launcher.CreateTask<int>(_ => new TaskCompletionSource<Failable<int>>().Task, "Wait");
        var finished = launcher.CreateTask<int>(_ => Task.FromResult<Failable<int>>(1), "Done");

        composite.KillRunningTasks();

        Assert.True(waiting.IsDisposed);
        Assert.False(finished.IsDisposed);
    });

    // A linked connect that throws ends failed for its caller and for a later caller of the same
    // link source, instead of leaving the later one waiting.
    [Fact]
    public async Task LinkedConnectThatThrowsFailsLaterCallersToo()
    {
        var comm = new ThrowingConnectComm();
        var stick = new RFRemoteStick(new HardwareIdentifier(1, DRANOVEXDeviceType.RF_Remote_Stick, CommType.Virtual, new CommIdentifier()), new SoftwareIdentifier(1));
        var linked = new LinkedDeviceIdentifer(new DeviceIdentifier(7, CommType.UHF));

        var first = await comm.ConnectDevice(stick, linked).WaitAsync(TimeSpan.FromSeconds(5));
        var later = await comm.ConnectDevice(stick, linked).WaitAsync(TimeSpan.FromSeconds(5));

        Assert.IsType<IOException>(first.Exception);
        Assert.IsType<IOException>(later.Exception);
    }

    class ThrowingConnectComm : IConnectComm
    {
        public IObservable<global::DallaDex.Communication.DeviceAccess> Accessed { get; } = System.Reactive.Linq.Observable.Empty<global::DallaDex.Communication.DeviceAccess>();
        public Task<Failable<IDeviceIdentifier>> Connect(ControlDevice controldevice, IDeviceIdentifier scope) => throw new IOException("port closed");
        public Task<Failable> Connect(DRANOVEXDevice RFDevice) => throw new IOException("port closed");
    }

    // Over BLE a download counts half-size units: 64 pages are 32 units, read as one chunk, and a
    // request for 4 pages asks for 2 units.
    [Fact]
    public void BleDownloadCountsHalfAsManyUnitsAsPages()
    {
        var splitter = new DataDownloadSplitter();
        var content = IDataContent.Create(64, VASDataType.GPS, IPageAlignment.DontCare);

        var chunks = splitter.SplitRequest(content, CommType.BLE);

        Assert.Equal(32, chunks.Sum(c => c.AmountPages));
        Assert.Equal(2, splitter.AlignRequest(new PageRange(0, 4), IPageAlignment.DontCare, CommType.BLE).AmountPages);
    }
}
