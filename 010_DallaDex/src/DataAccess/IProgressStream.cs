using DallaDex.Processing;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Tracing;

namespace DallaDex.DataAccess
{
    /// <summary>
    /// If the device is an output services with progress tracking, this can implement it
    /// </summary>
    public interface IProgressStream : INotification
    {
        /// <summary>
        /// Sink that receives progress reports for this stream.
        /// </summary>
        ProgressSink Progress { get; }
    }

    public interface ITrackProgress
    {
        /// <summary>
        /// Hands out a progress sink named for the caller.
        /// </summary>
        ProgressSink RequestProgressSink(string name);
    }
}
