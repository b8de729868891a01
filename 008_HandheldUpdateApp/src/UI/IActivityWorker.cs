using NorleRo.Reactive;

namespace HandheldUpdateApp.UI
{
    /// <summary>
    /// Handle process state 
    /// only for backup and firmware
    /// </summary>
    public interface IActivityWorker : IChangable, ICanChange
    {
        string CurrentTaskInfo { get; set; }
        /// <summary>
        /// Current counts progress toward Total; both are plain settable values with no range
        /// enforced here.
        /// </summary>
        int Current { get; set; }
        int Total { get; set; }
        /// <summary>
        /// Holds an error message for display.
        /// </summary>
        string Error { get; set; }
    }
}
