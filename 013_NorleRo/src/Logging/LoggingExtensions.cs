/*
 * Supplies naming helpers for owners, a Participant wrapper that gives a sender an owner and a
 * name, and ILog extensions that run actions with timed log entries. The Logged, InvokeLogged and
 * SubscribeLogged overloads all end in doTimedLog. It asks LoggingRequested and, on yes, times the
 * action and sends its description with the elapsed milliseconds to GUILoggingManager.Log.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reactive.Linq;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace NorleRo.Logging
{
    public static class IOwnerExtensions
    {
        public static string Name( this IOwner self )
        {
            return self is IHasName name ? name.Name : self.GetType().Name;
        }
    }
    public class Participant : IOwner, IMayHaveOwner, IHasName
    {
        /// <summary>
        /// Each read creates a new participant that is its own owner, named "Participant".
        /// </summary>
        public static IOwner Anonymous => new Participant();
        public IOwner Owner { get; set; }
        /// <summary>
        /// Setting through the untyped interface casts to IOwner, so a non-IOwner value throws
        /// InvalidCastException.
        /// </summary>
        object IMayHaveOwner.Owner { get => Owner; set => Owner = (IOwner)value; }
        public string Name { get; set; } = "Participant";
        public Participant( IOwner owner )
        {
            Owner = owner;
            if( owner is IHasName hasName )Name = hasName.Name;

        }
        Participant() { Owner = this; }
    }
    public static class LoggingExtensions
    {
        /// <summary>
        /// The sender is wrapped in a new Participant and paired with purpose before the tuple goes
        /// to the track's own Sign.
        /// </summary>
        public static TValue Sign<TValue>( this ITrack<TValue> self, IOwner sender, string purpose ) => self.Sign( (new Participant(sender), purpose) );
    }
    public static class ILoggingExtensions
    {
        static GUILogMode Mode => GUILoggingManager.Mode;
        /// <summary>
        /// True when the instance enables logging, or the mode is All and the instance is not
        /// ignored, or the mode is Assert and it is asserted and not ignored. AssertIngored is true
        /// for every input and AssertLogging false, so only LoggingEnabled decides.
        /// </summary>
        public static bool LoggingRequested( this ILog self ) => self.LoggingEnabled || (Mode == GUILogMode.All && !GUILoggingManager.AssertIngored(self))
            || (Mode == GUILogMode.Assert && GUILoggingManager.AssertLogging(self) && !GUILoggingManager.AssertIngored(self));

        public static bool LoggingRequested( this ILog self, out LogDelegate logger )
        {
            // The logger is assigned whatever the answer, so callers must check the return value
            // before calling it.
            logger = GUILoggingManager.Log;
            return LoggingRequested( self );
        }

        public static TType DisposeLogged<TType, TLog>( this TType self, TLog logger ) where TType : IDisposable 
            where TLog: ILog, IScope
        {
            LogEvent msg = () => "Disposing TType";

            return self.DisposeWith( logger, msg );
        }

            public static TType DisposeWith<TType, TLog>(this TType self, TLog logger, LogEvent Description) where TType : IDisposable
            where TLog : ILog, IScope
        {
            LogEvent msg = () => "Disposing " + Description();
            
            logger.OnDisposal(() =>
            {
                
            });
            // self is returned unchanged so the call can be chained.
            return self;
        }

            public static void InvokeLogged(this Action self, ILog owner, string logEvent) => InvokeLogged(self, owner, () => logEvent);   

        public static Action<TArg> Logged<TArg>( this Action<TArg> self, ILog owner, string logEvent ) => Logged(self, owner, () => logEvent );

        /// <summary>
        /// Each call of the returned action runs the original through owner.Logged with that call's
        /// argument.
        /// </summary>
        public static Action<TArg> Logged<TArg>(this Action<TArg> self, ILog owner, LogEvent description  ) => new Action<TArg>(arg => owner.Logged(() => self(arg), description));

        public static void Logged<TArg>( this ILog self, (Action<TArg> action, TArg arg) invoke, LogEvent description ) => self.Logged(() => invoke.action(invoke.arg), description);

        public static void Logged( this ILog self, Action action, string logEvent ) => self.doTimedLog( action, () => logEvent ); 
        public static void Logged( this ILog self, Action action, LogEvent description ) => self.doTimedLog( action, description );

        public static IDisposable SubscribeLogged(this ISignal self, Action onSignal, ILog logger, string logEvent) => 
            self.SubscribeLogged(onSignal, logger, () => logEvent );

        /// <summary>
        /// The description gains a "Signaled -&gt; " prefix and is evaluated only if an entry is
        /// written.
        /// </summary>
        public static IDisposable SubscribeLogged(this ISignal self, Action onSignal, ILog logger, LogEvent description) =>
                 self.Subscribe(() => logger.Logged(onSignal, ()=> "Signaled -> " + description()));

        public static IDisposable SubscribeLogged<TArg>(this IObservable<TArg> self, Action<TArg> action, ILog owner, LogEvent description) => 
            self.Subscribe(arg => { owner.Logged(() => action(arg), description); });
        public static void InvokeLogged(this Action self, ILog owner, LogEvent description) => owner.doTimedLog(self, description);
        static void doTimedLog( this ILog self, Action action, LogEvent description)
        {
            // When logging is not requested, the action runs directly, untimed and unlogged.
            var logger = (LogDelegate)((a, b) => { });
            var invoker = action;
            if (self.LoggingRequested( out logger))
            {

                invoker = () => {
                    var timer = new Stopwatch();
                    timer.Start();
                    action();
                    timer.Stop();
                    // The description is evaluated after the action finishes, e.g. "Load (~12ms)";
                    // if the action throws, no entry is written because the log call comes after
                    // it.
                    Getter<string> evt = () => description() + $" (~{timer.ElapsedMilliseconds}ms)";
                    logger(self, evt);
                };
            }
            invoker(); 
        }

    }
}
