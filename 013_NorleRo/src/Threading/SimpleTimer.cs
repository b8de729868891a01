/*
 * Wraps System.Timers.Timer and starts it from the constructor. An elapsed event is ignored unless
 * the started flag is set, which Start sets and Stop clears. A handled tick calls onEllapsed and
 * then restarts or stops the timer according to AutoReset, which defaults to false, giving one
 * call per Start.
 */
using System;
using System.Timers;

namespace NorleRo.Threading
{
    public class SimpleTimer : ITimer
    {
        private System.Timers.Timer timer;
        /// <summary>
        /// Null when the time-only constructor is used; subclasses then supply the action by
        /// overriding onEllapsed.
        /// </summary>
        private readonly Action _ellapsed;

        private bool started = false;
        protected bool isEnabled => timer.Enabled;
        public bool AutoReset { get; set; }
        public SimpleTimer(TimeSpan time)
        {
            timer = new System.Timers.Timer();
            timer.Interval = time.TotalMilliseconds;
            timer.Elapsed += (ss, ee) => ellapsed();
            Start();
        }
        public SimpleTimer(TimeSpan time, Action ellapsed) : this(time)
        {
            this._ellapsed = ellapsed;
        }
        protected virtual void onEllapsed() => _ellapsed();
        protected virtual void onStart() { }
        void ellapsed()
        {
            if (!started) return;
            onEllapsed();
            if (AutoReset) timer.Start();
            else timer.Stop();
        }
        public void Start() { started = true; timer.Start(); }
        public void Stop() { started = false; timer.Stop(); }
    }
}
