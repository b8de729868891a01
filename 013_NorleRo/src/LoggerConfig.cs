/*
 * Holds the process-wide logger, starting as ISimpleLogger.Empty until StartSerilog swaps in a
 * Serilog-backed one.
 */
using System.Text.Json;
using NorleRo.Classes;
using NorleRo.Logging;

namespace NorleRo;

public class LoggerConfig : ILibraryLogger
{
    public static ISimpleLogger Logger { get; set; } = ISimpleLogger.Empty;

    public static ISimpleLogger StartSerilog()
    {
        Logger = SerilogImplementation.Create(out var _);
        return Logger;
    }
}
