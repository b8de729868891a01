/*
 * Logger wiring: a static logger slot and config setter per library type, a per-object logging
 * switch, and log levels.
 */
using NorleRo.Attributes;
using System.Diagnostics;

namespace NorleRo.Logging;

public interface ILoggerConfig: ILibraryLogger
{
    static abstract void SetLoggerConfig(ISimpleLogger logger);
}

public interface ILibraryLogger
{
    static abstract ISimpleLogger Logger { get; set; }
}

public interface ILog : IOwner
{
    bool LoggingEnabled { get; set; }
}

/// <summary>
/// Numbers follow declaration order: Debug 0, Error 1, Warning 2, Information 3, Trace 4.
/// </summary>
public enum LogLevel
{
    Debug,

    Error,

    Warning,

    Information,

    Trace,
}
