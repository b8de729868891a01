/*
 * Times a named operation and logs its start, each flagged step and its total run. The constructor
 * starts the timer, and Flag reports the time since the previous flag or since construction, then
 * restarts that interval. Dispose logs the overall duration.
 */
using NorleRo.Classes;
using NorleRo.Formating;
using NorleRo.Interfaces;

namespace NorleRo.Logging;

public class LoggedPerformance : PerformanceTimer
{
    private Timed sinceLastFlag = new();
    public LoggedPerformance(string name)
    {
        Name = name;
        this.Start();
    }
    public override void Dispose()
    {
        base.Dispose();
        NorleRo.Log.Information(Name + " finished in [" + Value.TimerString() + "]");
    }
    public override IDisposable Start()
    {
        NorleRo.Log.Information(Name + " Started");
        return base.Start();
    }
    public void Flag(string name)
    {
        NorleRo.Log.Information($"{Name} -> {name} finished in [{sinceLastFlag.TimePassed().TimerString()}]");
        sinceLastFlag = new();
    }
}
