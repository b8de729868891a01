/*
 * Sets up diagnostic logging. DumpLog sends each rendered Serilog message to LogDump.txt in the
 * solution folder and registers the writer with the entry point for disposal. AddTracing sets the
 * LoggerConfig flags according to the build context that ReleaseContextWrapper invokes.
 */
using Serilog;
using NorleRo.FileSystem;
using NorleRo.Helpers;
using DevUI.Logging;
using NorleRo.Generics;
using IxdaVel;

namespace DevUI.Tracing;

public static class AppTrace
{
	public static IOptional<Serilog.Core.ILogEventSink> DebugRoute = IOptional.Empty<Serilog.Core.ILogEventSink>();

	public static void DumpLog()
	{
		var sink = new NorleRo.Logging.SerilogSink();
		// DebugRoute holds the sink from this point, before any message has been written.
		DebugRoute = IOptional.Set<Serilog.Core.ILogEventSink>(sink);
		var file = DallaDex.FileSystem.AppFolders.SolutionFolder().CreateFile("LogDump.txt");
		var writer = new DebugWriter(file);
		sink.Subscribe(log =>
		{
			writer.WriteLine(log.RenderMessage());
		});
		AppEntryPoint.Instance.AddDisposable(writer);
	}

	public static void AddTracing(bool logTrace = false, bool logResult = false, bool logDriver = false, bool logProtocols = false)
	{
		new ReleaseContextWrapper()
		{
			OnDebug = () =>
			{
				LoggerConfig.LogUSBCommunication = logDriver;
				LoggerConfig.LogProtocolTrace = logProtocols;
			},
			OnProduction = () =>
			{
				// The production context logs USB traffic regardless of the arguments passed in.
				LoggerConfig.LogUSBCommunication = true;
			},
			OnCustomer = () =>
			{
			},
		}.Invoke();
	}
}
