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

        /// <summary>
        /// The first call always passes. Later calls pass only once more than Throttle has elapsed
        /// since the last pass, and each pass restarts the stopwatch. Elapsed time is compared in
        /// whole milliseconds.
        /// </summary>
        public bool CanContinue()
        {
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
