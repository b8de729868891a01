/*
 * Gives library code a short static way to log; every call forwards to whatever logger
 * LoggerConfig.Logger holds at that moment, so replacing it redirects all later messages.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text.Json;
using NorleRo.Formatters;
using NorleRo.Logging;

namespace NorleRo;

internal static class Log
{
    static ISimpleLogger logger => LoggerConfig.Logger;

    internal static void Debug(string msg) => logger.Debug(msg);
    /// <summary>
    /// Prefixes the message with the friendly type name of o, so o must not be null.
    /// </summary>
    internal static void Debug(object o, string msg) => logger.Debug($"{o.GetType().FriendlyName()}: {msg}");
    internal static void Error(Exception ex, string v) => logger.Error(ex, v);
    internal static void Error(string msg) => logger.Error(msg);
    internal static void Information(string v) => logger.Information(v);
    internal static void Warning(string v) => logger.Warning(v);
    internal static void Trace(string v) => logger.Trace(v);
}
