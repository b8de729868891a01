/*
 * Two Debouncer subclasses that bind a caller's action to a base hook, one running it from onStart
 * and the other from onElapsed, whenever the base class invokes that hook.
 */
using System;

namespace NorleRo.Threading;

public class InstantActionDebouncer : Debouncer
{
    private Action onStartAction; 
    public InstantActionDebouncer(int milliseconds, Action onStart) : base(milliseconds)
    {
        this.onStartAction = onStart;
    }
    protected override void onStart() {
        onStartAction.Invoke();
    }
}

public class DelayedActionDebouncer : Debouncer
{
    private Action onElapsedAction;
    public DelayedActionDebouncer(int milliseconds, Action onElapsed) : base(milliseconds)
    {
        this.onElapsedAction = onElapsed;
    }
    protected override void onElapsed() {
        onElapsedAction.Invoke();
    }
}
