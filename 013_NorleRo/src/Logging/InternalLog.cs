/*
 * Thin wrappers that write runtime warnings to Serilog.
 */
using Serilog;
using Serilog.Core;
using System;
using System.Reflection.Metadata.Ecma335;

namespace NorleRo.Logging
{
    public static class InternalLog
    {
        public static void RunTimeWarning(string msg) => Serilog.Log.Warning(msg);
        public static void RunTimeWarning(string msg, Exception ex) => Serilog.Log.Warning(ex, msg);
        /// <summary>
        /// Only the exception's type name and message are logged, as "TypeName:\tMessage", without
        /// the exception object itself.
        /// </summary>
        public static void RunTimeWarning( Exception ex) => Serilog.Log.Warning($"{ex.GetType().Name}:\t{ex.Message}");
    }

 }
