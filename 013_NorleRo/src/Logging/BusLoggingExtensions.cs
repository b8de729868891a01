/*
 * Decides from BusLoggingManager.Mode whether bus or channel traffic should be logged, and returns
 * that decision together with a logger bound to the bus or channel. The caller checks Requested
 * before calling the logger, which writes through BusLoggingManager.LogEvent.
 */
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace NorleRo.Logging
{
    public static class BusLoggingExtensions
    {
        static BusLogMode Mode => BusLoggingManager.Mode;
        public static (bool Requested, LogDelegate logger) LoggingRequestedIn<TValue>(this IBus<TValue> self, IOwner sender)
        {
            // Unlike the other two methods, any mode other than Off or Assert, including All,
            // requests logging here.
            var Requested = Mode switch
            {
                BusLogMode.Off => false,
                BusLogMode.Assert => BusLoggingManager.AssertIn<TValue>(self, sender),
                _ => true
            };
            // The closure captures self, so the message names this bus whatever sender the caller
            // later passes.
            return (Requested, (a, ev) => BusLoggingManager.LogEvent<TValue>(self, a, ev));
        }
        public static (bool Requested, LogDelegate logger) LoggingRequestedOut<TValue>(this IBus<TValue> self, IOwner sender)
        {
            // Any mode not listed falls back to no logging.
            var Requested = Mode switch
            {
                BusLogMode.Off => false,
                BusLogMode.All => true,
                BusLogMode.Assert => BusLoggingManager.AssertOut<TValue>(self, sender),
                _ => false
            };
            return (Requested, (a,ev) => BusLoggingManager.LogEvent<TValue>(self,a,ev));
        }
        public static (bool Requested, LogDelegate logger) LoggingRequested<TValue>(this IChannel<TValue> self, IOwner sender)
        {
            var Requested = Mode switch
            {
                BusLogMode.Off => false,
                BusLogMode.All => true,
                BusLogMode.Assert => BusLoggingManager.Assert<TValue>(self, sender),
                _ => false
            };
            return (Requested, (a, ev) => BusLoggingManager.LogEvent<TValue>(self, a, ev));
        }
    }
}
