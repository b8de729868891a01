/*
 * Formats GUI log events as "name: event" and writes them to Serilog at debug level. Also holds
 * the global GUI logging mode with the ignore and assert rules used by LoggingRequested.
 */
using Serilog.Core;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace NorleRo.Logging
{
    internal class GUILogger
    {
        internal void PerformLog( IOwner sender, Getter<string> Event )
        {
            Getter<string> message = () => friendlyName( sender ) + ": " + Event();
            Serilog.Log.Debug( message() );
        }
        string friendlyName( IOwner sender )
        {
            // The sender is replaced by its owner only if that owner is itself an IOwner;
            // otherwise the sender keeps its own name.
            if( sender is IMayHaveOwner has )
                sender = has.Owner as IOwner ?? sender;
            return _friendlyName( sender );
        }
        string _friendlyName( IOwner sender ) => sender is IHasName named ? named.Name : sender.GetType().Name;
    }

    public static class GUILoggingManager
    {
        public static GUILogMode Mode { get; set; } = GUILogMode.Assert;
        public static void Log( IOwner sender, Getter<string> Event )
        {
            logger.PerformLog( sender, Event );

        }

        static GUILogger logger = new GUILogger();
        /// <summary>
        /// The single discard arm makes this true for every logger, and AssertLogging below is
        /// false for every sender.
        /// </summary>
        public static bool AssertIngored( ILog logger )
        {
            return logger switch
            {
                _ => true
            };
        }

        public static bool AssertLogging( ILog sender )
        {
            return sender switch
            {
                _ => false,
            };
        }


    }
}
