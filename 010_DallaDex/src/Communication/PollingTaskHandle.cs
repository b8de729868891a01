using NorleRo.CleanUp;

namespace DallaDex.Communication
{
    /// <summary>
    /// Participant's token for a shared polling schedule; disposing it runs the removal action
    /// given by the schedule.
    /// </summary>
    public sealed class PollingTaskHandle : DisposableObject
    {
        public PollingTaskHandle(Action onDisposal) {
            this.AddDisposable(onDisposal);
        }

        internal int id { get; set; }
        internal object subscriber;

        public Action Refresh { get; internal set; }
        public Action<uint> SetInterval { get; internal set; }

        /// <summary>
        /// Interval 0 means paused; the last nonzero value is kept so Start can restore it.
        /// </summary>
        public void Stop() {
            if (interval != 0) oldInterval = interval;
            interval = 0;
        }

        /// <summary>
        /// Refresh triggers an immediate poll so the restored interval is applied at once.
        /// </summary>
        public void Start() {
            interval = oldInterval;
            Refresh.Invoke();
        }

        private uint oldInterval = 0;
        /// <summary>
        /// Milliseconds between polls as used by the schedule; 0 excludes this handle from the
        /// interval choice.
        /// </summary>
        internal uint interval = 1000;
    }
}
