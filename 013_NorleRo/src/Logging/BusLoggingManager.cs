/*
 * Holds the global bus logging mode, the per-sender assertions consulted in Assert mode, and the
 * formatting of bus and channel events into Serilog debug entries. Senders and channels are shown
 * by name, falling back to their type name.
 */
using System.Diagnostics;
using System.Reactive.Linq;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace NorleRo.Logging
{
    public static class BusLoggingManager
    {
        public static BusLogMode Mode { get; set; } = BusLogMode.Off;
        public static void LogEvent<TValue>( IBus<TValue> channel, IOwner sender, Getter<string> Event )
        {
            // Example: a sender named Pump and an ownerless bus named Flow produce "Pump : started
            // [Flow Channel]"; the event text is evaluated only here.
            var combined = $"{ Friendly(sender) } : { Event() } [{ Friendly(channel) } Channel]";
            Serilog.Log.Debug(combined);

        }
        public static void LogEvent<TValue>(IChannel<TValue> channel, IOwner sender, Getter<string> Event)
        {
            var combined = $"{ Friendly(sender) } : { Event() } [{ Friendly(channel) } Bus]";
            Serilog.Log.Debug(combined);

        }
        private static GUILogger logger = new GUILogger();
        static string Friendly(object sender)
        {
            // Only one level of ownership is unwrapped: a sender that has an owner is shown under
            // the owner's name.
            if( sender is IMayHaveOwner has )
                sender = has.Owner;
            return _Friendly(sender);
        }

        static string _Friendly(object some)
        {
            return some is IHasName ? ((IHasName)some).Name : some.GetType().Name;
        }

        /// <summary>
        /// Every sender matches the single discard arm, so incoming bus traffic always passes in
        /// Assert mode; AssertOut and Assert below always return false.
        /// </summary>
        public static bool AssertIn<TValue>( IBus<TValue> channel, IOwner sender )
        {
            return sender switch
            {
                _ => true
            };
        }

        public static bool AssertOut<TValue>(IBus<TValue> channel, IOwner sender)
        {
            return sender switch
            {
                _ => false
            };
        }
        public static bool Assert<TValue>( IChannel<TValue> channel, IOwner sender )
        {
            var result = sender switch
            {
                _ => false
            };
            if(result ) return true;
            result = sender switch
            {
                _ => false
            };
            return result;
        }


    }
}
