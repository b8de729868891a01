/*
 * Offers two independent ways to thin out frequent events. Signal runs onStart on the first call
 * of a burst and onElapsed once Throttle passes with no further call, pushing a one-shot timer
 * back on every call under a lock. CanContinue instead answers true on the first call and
 * afterwards only when more than Throttle has passed since its last true answer.
 */
using System.Diagnostics;

namespace NorleRo.Threading
{
    public class Debouncer
    {
        private bool isFirst = true;
        private Stopwatch Stopwatch = new Stopwatch();

        public TimeSpan Throttle { get; init; } = TimeSpan.FromMilliseconds(0);

        public Debouncer(TimeSpan Throttle)
        {
            this.Throttle = Throttle;
        }

        public Debouncer()
        {

        }

        public Debouncer(int milliseconds) : this(TimeSpan.FromMilliseconds(milliseconds))
        {
        }

        private Timer? burst;
        private readonly object gate = new();

        /// <summary>
        /// The first signal of a burst runs onStart at once; onElapsed runs once Throttle has passed
        /// without another signal.
        /// </summary>
        public void Signal()
        {
            bool first;
            lock (gate)
            {
                first = burst == null;
                // An infinite period makes the timer one-shot; each signal moves its due time a
                // full Throttle ahead.
                burst ??= new Timer(_ => elapsed());
                burst.Change(Throttle, Timeout.InfiniteTimeSpan);
            }
            // onStart runs after the lock is released, so overriding code never executes while the
            // gate is held.
            if (first)
                onStart();
        }

        private void elapsed()
        {
            lock (gate)
            {
                // Clearing burst makes the next Signal count as the start of a new burst.
                burst?.Dispose();
                burst = null;
            }
            onElapsed();
        }

        protected virtual void onStart() { }

        protected virtual void onElapsed() { }

        public bool CanContinue()
        {
            // With Throttle 100 ms, calls at 0, 50 and 120 ms return true, false, true; isFirst
            // covers the first call, when the stopwatch has not started.
            var passedThrottle = Stopwatch.ElapsedMilliseconds > Throttle.TotalMilliseconds;
            if (isFirst | passedThrottle)
            {
                if(isFirst)
                {
                    isFirst = false;
                }

                Stopwatch = Stopwatch.StartNew();
                return true;
            }

            return false;
        }
    }
}
