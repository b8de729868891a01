/*
 * Checks that an error logged through the Serilog-based logger is published as an event carrying
 * its message, and that ending a traced activity does not dispose the traceable source it was
 * started on.
 */
using NorleRo.Logging;
using NorleRo.Logging.Tracing;
using NorleRo.Tracing;

namespace FrontEndApps.Tests.NorleRo;

public class NorleRoLoggingTests
{
    [Fact]
    public void LoggedErrorReachesTheLogEvents()
    {
        var logger = SerilogImplementation.Create(out var logEvents);
        var received = new List<string>();
        using var subscription = logEvents.LogEvents.Subscribe(item => received.Add(item.Message));

        logger.Error(new InvalidOperationException("disk full"), "Error saving settings");

        Assert.Contains("Error saving settings", received);
    }

    [Fact]
    public void EndingTheFirstActivityLeavesTheTracedSourceOpen()
    {
        var tracer = new Tracer { Config = new Tracer.LogHandle { IsEnabled = () => true } };
        var source = new Traceable();

        // The empty using block starts the activity and disposes it at once.
        using (tracer.StartActivity(source, "Connect")) { }

        Assert.False(source.IsDisposed);
    }
}
