/*
 * Publishes the current time once a second through Tick, from a timer started in the constructor;
 * local time by default, UTC when UTCTime is set.
 */
using System.Reactive.Subjects;
using System.Timers;

namespace NorleRo.Threading;

public class Clock : IDisposable
{
    /// <summary>
    /// A replay buffer of one hands each new subscriber the latest tick at once rather than making
    /// it wait up to a second.
    /// </summary>
    private ISubject<DateTime> tock { get; } = new System.Reactive.Subjects.ReplaySubject<DateTime>(1);

    public bool UTCTime { get; set; } = false;
    public IObservable<DateTime> Tick => tock;

    System.Timers.Timer timer;
    public Clock()
    {
        timer = new System.Timers.Timer();

        timer.Interval = TimeSpan.FromSeconds(1).TotalMilliseconds;
        timer.AutoReset = true;
        timer.Elapsed += (ss, ee) => secondTick();

        timer.Start();
    }

    private void secondTick()
    {
        var time = this.UTCTime ? DateTime.UtcNow : DateTime.Now;
        tock.OnNext(time);
    }

    public void Dispose()
    {
        this.timer.Stop();
    }
}
