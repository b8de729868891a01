using System;

namespace NorleRo.Tracing;

/// <summary> In most cases <see cref="Caller" /> will be <see langword="this" /> </summary>
public interface ITraceAdapter
{
    /// <summary>
    /// Dispose the returned handle to end the activity.
    /// </summary>
    IDisposable StartActivity(object Caller, string OperationName, params object[] Arguments);
    void TraceEvent(string EventName);
    void TraceException(Exception Exception);
    /// <summary>
    /// Attaches a key and value to the current activity.
    /// </summary>
    void TagValue(string Key, object Value);
    void Arguments(params object[] Tag);
}
