/*
 * A process-wide static logger that stays empty until a caller assigns one.
 */
using NorleRo.Logging;

namespace LanmeDex;


public class LoggerConfig : ILibraryLogger
{
    public static ISimpleLogger Logger { get; set; } = ISimpleLogger.Empty;
}
