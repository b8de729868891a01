/*
 * CountDownTimer runs an action when its SimpleTimer interval elapses, and its ResetTimer is its
 * Start method. BlockActionTimer is stopped at construction. Its SetAction runs the action at once
 * while the timer is not enabled, otherwise stores it for the next elapse. A later call overwrites
 * an earlier one, and the stored action is cleared after it runs.
 */
using System;
using NorleRo.Interfaces;

namespace NorleRo.Threading
{
    public class CountDownTimer : SimpleTimer
    {
        protected Action ellapsedAction = () => { };
        public Action ResetTimer { get; }
        public CountDownTimer(TimeSpan time, Action ellapsedAction) : this(time)
        {
            this.ellapsedAction = ellapsedAction;
        }
        protected CountDownTimer(TimeSpan time) : base(time)
        {
            this.ResetTimer = Start;
        }
        protected override void onEllapsed() => ellapsedAction();
    }
    public class BlockActionTimer : CountDownTimer
    {
        public BlockActionTimer(TimeSpan time) : base(time)
        {
            Stop();
        }
        public void SetAction(Action action)
        {
            if (!isEnabled)
            {
                action();
                return;
            }
            ellapsedAction = action;
        }
        protected override void onEllapsed()
        {
            base.onEllapsed();
            ellapsedAction = () => { };
        }
    }
}
