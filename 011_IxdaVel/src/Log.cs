using System;
using NorleRo.Logging;

namespace IxdaVel {
    /// <summary>
    /// Class Log.
    /// </summary>
    internal static class Log {
        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>The logger.</value>
        internal static ISimpleLogger logger => LoggerConfig.Logger;

        /// <summary>
        /// Log  a message that is displayed when the system is using a less common flow control to allow debug to distinguish between a common successful runs vs irregular flows
        /// </summary>
        /// <param name="msg"></param>
        internal static void Debug(string msg) => logger.Debug(msg);

        /// <summary>
        /// Forwards to whatever logger is configured at call time, so swapping the logger takes
        /// effect immediately.
        /// </summary>
        internal static void Error(Exception ex, string v) => logger.Error(ex, v);
        internal static void Error(string msg) => logger.Error(msg);

        internal static void Information(string v) => logger.Information(v);
    }
}
