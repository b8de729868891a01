/*
 * Forwards debug, information, warning and error messages to LoggerConfig.Logger, which is read
 * anew on each call rather than cached.
 */
using NorleRo.Logging;

namespace LanmeDex.Logging;

static class Log {
    static ISimpleLogger logger => LoggerConfig.Logger; 
    internal static void Debug(string msg) => logger.Debug(msg);
    internal static void Error(Exception ex, string v) => logger.Error(ex, v);
    internal static void Error(string msg) => logger.Error(msg); 
    internal static void Information(string v) => logger.Information(v);
    internal static void Warning(string v) => logger.Warning(v);
}
