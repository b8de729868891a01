/*
 * Logging back ends that publish log entries as observable streams. EventLogger pushes items into
 * a subject directly. SerilogImplementation, built through Create, registers itself as a Serilog
 * sink, so every event that passes the minimum level is rendered to text and pushed to its
 * LogEvents subscribers.
 */
using Serilog;
using Serilog.Core;
using Serilog.Events;
using System.Reactive.Subjects;
using NorleRo.CleanUp;
using NorleRo.EnumHelpers;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace NorleRo.Logging;

public class EventLogger : IEventLogger
{
    private readonly Action<LogItem> log;
    public IObservable<LogItem> LogEvents { get; }
    public EventLogger()
    {
        // log receives the push action for the subject that LogEvents exposes, so LogEvent feeds
        // subscribers.
        LogEvents = new Subject<LogItem> { }.GetOnNext(out log);
    }

    public void LogEvent(LogItem item)
    {
        log.Invoke(item);
    }
}
public class LogItem : IEquatable<LogItem>, IHasTimestamp
{
    public static implicit operator LogItem(string log) => new(log);
    public static implicit operator LogItem(Exception ex) => new Error(ex);
    public string Message { get; }
    public DateTime TimeStamp { get; } = DateTime.Now;
    public LogItem(string message)
    {
        Message = message;
    }
    /// <summary>
    /// Equality looks at Message alone, so two items with the same text but different timestamps
    /// are equal.
    /// </summary>
    public bool Equals(LogItem other)
    {
        return Message.Equals(other.Message);
    }
    public class Error : LogItem, IHasValue<Exception>
    {
        public Exception Value { get; }
        public Error(Exception ex) : base(ex.Message)
        {
            Value = ex;
        }
    }
}
public partial class SerilogImplementation
    : ISimpleLogger
     , IEventLogger
     , ILogEventSink
{
    /// <summary>
    /// Starts as Serilog's global logger; Create swaps in its own configured one.
    /// </summary>
    ILogger serilogger = Serilog.Log.Logger;
    public Subject<LogItem> logEvents = new();
    public bool IsEnabled { get; set; } = true;

    public void Error(Exception error, string message)
    {
        serilogger.Error(error, message);
    }
    public static ISimpleLogger Create(out IEventLogger logEvents)
    {
        var output = new SerilogImplementation();
        // Each event goes both to the debug output and back into this object through Emit.
        output.serilogger = new LoggerConfiguration()
            .WriteTo.Debug()
            .WriteTo.Sink(output)
            .MinimumLevel(LogLevel.Debug)
            .CreateLogger();
        logEvents = output;
        return output;
    }
    public void Emit(LogEvent logEvent)
    {
        // The rendered string becomes a LogItem through its implicit conversion.
        logEvents.OnNext(logEvent.RenderMessage());
    }

    public IObservable<LogItem> LogEvents => logEvents;
}
static class LoggerConfigurationExtensions
{
    public static LoggerConfiguration MinimumLevel(this LoggerConfiguration self, LogLevel level)
    {
        // Any level without its own arm, such as Trace, falls back to Debug.
        return level switch
        {
            LogLevel.Error => self.MinimumLevel.Error(),
            LogLevel.Warning => self.MinimumLevel.Warning(),
            LogLevel.Information => self.MinimumLevel.Information(),
            LogLevel.Debug => self.MinimumLevel.Debug(),
            _ => self.MinimumLevel.Debug(),
        };
    }
}
public class SerilogSink : SubjectDecorator<LogEvent>, ILogEventSink
{
    public void Emit(LogEvent logEvent)
    {
        OnNext(logEvent);
    }
}
