/*
 * Holds static logging and tracing settings. Logging starts with an empty logger and tracing
 * starts disabled until callers assign replacements.
 */
using NorleRo.Logging;
using NorleRo.Logging.Tracing;

namespace IxdaVel {
    public static class LoggerConfig {

        public static ISimpleLogger Logger { get; set; } = ISimpleLogger.Empty;
        public static Tracer Tracer { get; set; } = Tracer.Disabled;

        public static bool LogUSBCommunication { get; set; } = false;
        public static bool LogProtocolTrace { get; set; } = true;
        public static bool LogExecution { get; set; } = true;
        public static int RxByteLogCap { get; set; } = 1024;
    }
}
