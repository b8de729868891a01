/*
 * Provides a log item that carries its exception, plus static helpers that log a message and then
 * return either a completed result or the given value unchanged. Each helper creates a throwaway
 * owner whose LoggingEnabled defaults to true, so LoggingRequested reports true and the message
 * reaches GUILoggingManager.Log.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using NorleRo.Classes;
using NorleRo.Formatters;
using NorleRo.Interfaces;

namespace NorleRo.Logging
{
    public class ErrorLogItem : LogItem
    {
        public Exception Error { get; }
        /// <summary>
        /// The item's message text is the exception's Message.
        /// </summary>
        public ErrorLogItem( Exception ex ) : base( ex.Message )
        {
            Error = ex;
        }
    }
    public class MissionLog : ILog, IOwner
    {
        public bool LoggingEnabled { get; set; } = true;
        public static ICompletableResult Success( string sender, string purpose) => construct(true, sender, purpose);
        public static ICompletableResult Failed(string sender, string purpose) => construct(false, sender, purpose);
        public static ICompletableResult<TReturn> Failed<TReturn>(string sender, string purpose) 
        {
            var result = new MissionLog();
            if( result.LoggingRequested(out var logger) ) logger(result, () => $"Mission {purpose} called from {sender}.");
            var failed = new CompletionResult<TReturn>();
            // The result is completed with Success false and Value left at its default.
            failed.SetFailed();
            return failed;
        }
        static ICompletableResult construct(bool result, string sender, string purpose)
        {
            var logResult = new MissionLog();
            if (logResult.LoggingRequested(out var logger)) logger(logResult, () => $"Mission {purpose} called from {sender}. Returning {result}");
            return CompletionResult.Return( result );
        }

    }
    public class Logged : ILog, IOwner
    {
        public bool LoggingEnabled { get; set; } = true;
        public static TValue Return<TValue>( TValue value, string sender, string purpose )
        {
            var result = new Logged();
            // The value appears in the message through its ToString.
            if( result.LoggingRequested(out var logger)) logger(result, () => $"Mission {purpose} called from {sender}. Returning {value}");
            return value;
        }
        /// <summary>
        /// The private constructor leaves Return as the only way to create an instance.
        /// </summary>
        Logged() {  }
    }

}
