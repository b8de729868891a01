/*
 * Runs a configured task at most once per Throttle window while making sure a call inside the
 * window still leads to one later run. Notify runs the task at once when more than Throttle has
 * passed since the last immediate run; otherwise it starts, or extends, a delayed run through
 * Timers.ExtendableDelay. The generic subclass stores the latest argument and hands it to the task
 * only if one arrived since the last run.
 */
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Threading;

/// <summary>
/// Old: <see cref="Debouncer"/>
/// </summary>
public class FinallyDebouncer<TArgument> : FinallyDebouncer
{
    Optional<TArgument> value = new();
    public FinallyDebouncer()
    {
    }

    public void Notify(TArgument argument)
    {
        this.value.Value = argument;
    }

    public void ConfigTask(Action<TArgument> task)
    {
        this.ConfigTask(() =>
        {
            if(this.value.HasValue)
            {
                // The latest argument wins: storing 1 then 2 before a run hands 2 to the task.
                task((TArgument)this.value);

                // Resetting the optional makes a later run without a new argument skip the task.
                this.value = new Optional<TArgument>();
            }
        });
    }
}

public class FinallyDebouncer
{
    public TimeSpan Throttle { get; init; } = TimeSpan.FromMilliseconds(0);
    bool isSet { get; set; }
    public bool HasConfig { get; private set; }

    Action debouncedTask { get; set; } = () => { };
    Timed lastCall { get; } = new Timed();
    Action extend = () => { };

    public FinallyDebouncer()
    {
    }
    public FinallyDebouncer(Action task)
    {
        ConfigTask(task);
    }

    /// <summary>
    /// Useful if debouncer-task needs defiend argument, that shall only be defined at call time
    /// See: <see cref="FinallyDebouncer{TArgument}.ConfigTask(Action{TArgument})"/>
    /// </summary>
    public void ConfigTask(Action task)
    {
        if (!this.HasConfig)
        {
            this.debouncedTask = task;
        }
    }



    public void Notify()
    {
        if (lastCall.TimePassed() > Throttle)
        {
            this.debouncedTask();
            this.lastCall.RefreshTimeStamp();
        }
        else
        {
            this.setTimer();
        }
    }

    private void onEllapsed()
    {
        this.debouncedTask();
        // Clearing the flag lets the next call inside a window start a fresh delay.
        this.isSet = false;
    }

    private void setTimer()
    {
        // While a delayed run is pending, further calls only push it back through the extend
        // action that ExtendableDelay handed out.
        if (isSet) 
        {
            extend();
            return;
        }
    
        this.isSet = true;
        Timers.ExtendableDelay(this.Throttle, onEllapsed, out this.extend);
    }
}
