/*
 * Static logging facade whose methods pass each message, and for one Error overload also an
 * exception, to the logger property. That property returns ISimpleLogger.Empty on every access.
 */
using Serilog;
using System;
using NorleRo.Logging;

namespace DevUI.Logging;

public static class Log
{
    static ISimpleLogger logger => ISimpleLogger.Empty;

    public static void Debug(string msg)
    {
        logger.Debug(msg);
    }

    public static void Error(Exception ex, string v)
    {
        logger.Error(ex,v);
    }

    public static void Error(string msg)
    {
        logger.Error(msg);
    }

    public static void Information(string v)
    {
        logger.Information(v);
    }

    public static void Warning(string v)
    {
        logger.Warning(v);
    }
    public static void Trace(string v)
    {
        logger.Trace(v);
    }

}
