using Serilog.Events;

namespace NorleRo.Logging;

public partial class SerilogImplementation
{
    /// <summary>
    /// Writes through this logger's Serilog logger while IsEnabled; Trace goes out as Verbose.
    /// </summary>
    public void Write(LogLevel level, string message)
    {
        if (!IsEnabled) return;
        var serilogLevel = level switch
        {
            LogLevel.Error => LogEventLevel.Error,
            LogLevel.Warning => LogEventLevel.Warning,
            LogLevel.Information => LogEventLevel.Information,
            LogLevel.Debug => LogEventLevel.Debug,
            _ => LogEventLevel.Verbose,
        };
        serilogger.Write(serilogLevel, message);
    }
}
