/*
 * A minimal logger contract whose per-level methods route into Write, plus a SimpleLogger that
 * formats lines and hands them to a supplied action. Empty discards everything.
 */
using System.Runtime.CompilerServices;
using NorleRo.EnumHelpers;
using NorleRo.Extensions;
using NorleRo.Formatters;
using NorleRo.Interfaces;

namespace NorleRo.Logging;

public interface ISimpleLogger
{
    bool IsEnabled { get; set; }
    void Debug(string msg) => Write(LogLevel.Debug, msg);
    void Information(string msg) => Write(LogLevel.Information, msg);
    void Error(string msg) => Write(LogLevel.Error, msg);
    void Warning(string msg) => Write(LogLevel.Warning, msg);
    void Trace(string msg) => Write(LogLevel.Trace, msg);
    void Write(LogLevel level, string message);
    void Error(Exception error, string message);
    static ISimpleLogger Empty { get; } = new SimpleLogger(_ => { });
    /// <summary>
    /// function is filled in by the compiler with the calling member's name.
    /// </summary>
    public void Bug(object instance, string probableCause = "", [CallerMemberName] string function = "")
        => Warning($"BUG {instance.GetType().FriendlyName()}({function}) {probableCause}");
}

public class SimpleLogger : ISimpleLogger
{
    public bool IsEnabled { get; set; } = true;

    public bool PrintTimeStamp { get; init; } = true;
    public bool PrintLoglevel { get; init; } = true;

    protected Action<string> log = _ => { };

    protected SimpleLogger() { }
    public SimpleLogger(Action<string> log)
    {
        this.log = log;
    }

    public void Error(Exception error, string message)
    {
        string errorMsg = error.GetType().Name + " : " + error.Message;
        // E.g. an InvalidOperationException "bad state" with message "saving" becomes
        // "InvalidOperationException : bad state", then a newline, then "saving".
        Write(LogLevel.Error, errorMsg + "\n" + message);
    }

    public void Write(LogLevel level, string message)
    {
        if (!IsEnabled) return;

        // The level is not written into the line. With a timestamp the result looks like "[14:05]
        // text", and without one it starts with a space.
        var msg = "";
        if (PrintTimeStamp)
            msg += "[" + DateTime.Now.ToShortTimeString() + "]";

        msg += " " + message;
        log(msg);
    }
}
