/*
 * Exposes log entries as an observable stream of LogItem values.
 */
namespace NorleRo.Logging;

public interface IEventLogger
{
    IObservable<LogItem> LogEvents { get; }
}
