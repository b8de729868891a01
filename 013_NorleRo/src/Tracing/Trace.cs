/*
 * A static facade that forwards every tracing call to the replaceable SolutionTraceAdaper. The
 * default is TraceNullAdapter, whose methods do nothing and whose StartActivity returns
 * Disposables.DoNothing. Until another adapter is assigned, tracing calls cost only the
 * forwarding.
 */
using System;
using NorleRo.CleanUp;

namespace NorleRo.Tracing;

public static class Trace
{
    /// <summary>
    /// Passes typeof(TCaller) as the caller, so static code can start an activity without an
    /// instance.
    /// </summary>
    public static IDisposable StartActivity<TCaller>(string OperationName, params object[] Arguments)
        => SolutionTraceAdaper.StartActivity(typeof(TCaller), OperationName, Arguments);

    public static IDisposable StartActivity(object Caller, string OperationName, params object[] Arguments)
        => SolutionTraceAdaper.StartActivity(Caller, OperationName, Arguments);

    public static void Exception(Exception ex) => SolutionTraceAdaper.TraceException(ex);

    public static void Event(string eventName) => SolutionTraceAdaper.TraceEvent(eventName);

    public static void Tag(string name, object tagvalue) => SolutionTraceAdaper.TagValue(name, tagvalue);

    public static void Arguments(params object[] Tag) => SolutionTraceAdaper.Arguments(Tag);

	/// <summary>
	/// Assigning this switches the target for all later calls.
	/// </summary>
	public static ITraceAdapter SolutionTraceAdaper { get; set; } = new TraceNullAdapter();
}

internal class TraceNullAdapter : ITraceAdapter
{
    public void Arguments(params object[] Tag)
    {
    }

    public IDisposable StartActivity(object Caller, string OperationName, params object[] Arguments)
    {
        return Disposables.DoNothing;
    }

    public void TagValue(string Key, object Value)
    {
    }

    public void TraceEvent(string EventName)
    {
    }

    public void TraceException(Exception Exception)
    {
    }
}
