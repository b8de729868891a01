/*
 * Holds the static logging and tracing setup for this library and passes it on to the LanmeDex,
 * IxdaVel and NorleRo configs, so all of them write to one logger. SetTracer builds a Tracer whose
 * default handle reads the static flags at each call. Log and Trace are thin facades: Log forwards
 * to the current Logger, and Trace forwards either to NorleRo tracing or to the current Tracer.
 */
using Serilog;
using NorleRo.Logging;
using NorleRo.Logging.Tracing;
using NorleRo;
using NorleRo.SourceGenerators;
using NorleRo.Interfaces;
using NorleRo.Types;
using static NorleRo.Logging.Tracing.Tracer;
using System.Runtime.CompilerServices;
using NorleRo.Tracing;
using DallaDex.Processing;
using NorleRo.CleanUp;
using LanmeDex;
using System;


namespace DallaDex
{
    public class LoggerConfig : ILoggerConfig, ILibraryLogger
    {
        public static bool TraceEnabled { get; set; } = true;
        public static bool DriverTrace { get; set; } = true;
        public static bool ContentTrace { get; set; } = true;

        public static bool LogTraceSteps { get; set; } = false;

        /// <summary>
        /// This starts as ISimpleLogger.Empty until StartSerilog or SetLoggerConfig replaces it.
        /// </summary>
        public static ISimpleLogger Logger { get; set; }  = ISimpleLogger.Empty;
        public static Tracer        Tracer { get; set; } = Tracer.Disabled;


        public static void StartSerilog() => SetLoggerConfig(NorleRo.LoggerConfig.StartSerilog());

        public static void SetLoggerConfig(ISimpleLogger logger)
        {
            LoggerConfig.Logger         = logger;
            LanmeDex.LoggerConfig.Logger = logger; 
            IxdaVel.LoggerConfig.Logger = logger;
            NorleRo.LoggerConfig.Logger = logger;
        }

        /// <summary>
        /// This uses whatever Logger is current, so call it after StartSerilog to get real output.
        /// </summary>
        public static void SetTracer(Tracer.LogHandle traceHandle = null)
                 => SetTracer(Logger, traceHandle);

        public static void SetTracer(ISimpleLogger logger, Tracer.LogHandle traceHandle = null)
        {
            // This also replaces the logger in all four configs.
            SetLoggerConfig(logger);
            traceHandle ??= new LogHandle()
            {
                IsEnabled = () => TraceEnabled,

                TraceLog = (ITraceable trace, string msg) =>
                {
                    // LogTraceSteps picks one of two modes: each step is logged as it happens, or
                    // one summary is logged per resolved node below. For example, trace ID 10 is
                    // shown as 0x00A.
                    if (LogTraceSteps)
                        logger.Trace($"[Trace 0x{trace.ID:X3}] {msg}");
                },

                ResolveTrace = (ITraceNode node) =>
                {
                    if (!LogTraceSteps)
                        logger.Trace(node.ToString(0));
                }
            };
            Tracer = new Tracer()
            {
                Config = traceHandle
            };

            // Only IxdaVel gets the new tracer; this library reads it through LoggerConfig.Tracer.
            IxdaVel.LoggerConfig.Tracer = Tracer;
        }
    }

    internal static class Log
    {
        /// <summary>
        /// The logger is read on each call, so a later SetLoggerConfig takes effect at once.
        /// </summary>
        private static ISimpleLogger logger => LoggerConfig.Logger;
        internal static void Debug(string msg) => logger.Debug(msg);
        internal static void Error(Exception ex, string v) => logger.Error(ex,v);
        internal static void Error(string msg) => logger.Error(msg);
        internal static void Information(string v) => logger.Information(v);
        internal static void Warning(string v) => logger.Warning(v);
        internal static void Trace(string v) => logger.Trace(v);
    }
    public static class Trace
    {
        private static Tracer tracer => LoggerConfig.Tracer;

        public static IDisposable StartActivity(object caller, string operationName, params object[] arguments)
            => NorleRo.Tracing.Trace.StartActivity(caller, operationName, arguments);
        public static void Event(string eventName) => NorleRo.Tracing.Trace.Event(eventName);
        public static void Tag(string name, object tagValue) => NorleRo.Tracing.Trace.Tag(name, tagValue);
        public static void Exception(Exception ex) => NorleRo.Tracing.Trace.Exception(ex);

        /// <summary>
        /// Unlike the public members, this goes through LoggerConfig.Tracer, which starts as
        /// Tracer.Disabled. The name defaults to the calling member.
        /// </summary>
        internal static IDisposable StartActivity(this ITraceable self,
                                                  [CallerMemberName] string name = "")
        => tracer.StartActivity(self, name);

        public static IEventSource StartEvent([CallerMemberName] string name = "")
        {
            var eventSource = IEventSource.Create(name);
            // The activity handle is not kept, so only the returned event source reaches the
            // caller.
            tracer.StartActivity(eventSource, name);
            return eventSource;
        }

        public static IDeviceAccess StartEvent(this DRANOVEXDevice device, [CallerMemberName] string name = "")
        {
            var eventSource = IDeviceAccess.Create(device);
            tracer.StartActivity(eventSource, name);
            return eventSource;
        }
    }
}
