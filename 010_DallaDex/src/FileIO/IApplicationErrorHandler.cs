using NorleRo.FileSystem;

namespace DallaDex.FileIO
{
    /// <summary>
    /// Central place for handling runtime errors.
    /// </summary>
    public interface IApplicationErrorHandler
    {
        /// <summary>
        /// Runtime-Exceptions sollten abgefangen und gelogged werden
        /// </summary>
        void LogApplicationError(Exception exception);
    }
}
