/*
 * Serilog sink that writes each event's rendered message as a line to a LogPanel when one is set.
 * While Panel is empty, events are dropped.
 */
using DevUI.Controls;
using DevUI.Extensions;
using Serilog.Core;
using Serilog.Events;
using NorleRo.Generics;

namespace DevUI.Logging;

public class InMemorySink : ILogEventSink
{

    public IOptional<LogPanel> Panel { get; set; } = Optional<LogPanel>.Empty;

    public InMemorySink(LogPanel panel) => this.Panel = Optional.Set(panel);
    public InMemorySink()
    {
    }

    public void Emit(LogEvent logEvent)
    {
        if (Panel.HasValue)
            Panel.Value.WriteLine(logEvent.RenderMessage());
    }
}
