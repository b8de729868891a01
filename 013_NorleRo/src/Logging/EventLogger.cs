/*
 * Merges the log streams of several IEventLogger children into one replaying stream, and can
 * forward any logger's messages to Serilog.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Reactive;

namespace NorleRo.Logging
{
    public class EventLoggerComposite : CompositeObject<IEventLogger>, IEventLogger, IDisposable
    {
        DisposableComposite cleanup = new DisposableComposite();
        System.Action<LogItem> log;
        public IObservable<LogItem> LogEvents { get; }
        protected virtual int LastNLogs { get; } = 3;
        public EventLoggerComposite() : base()
        {
            // LastNLogs sizes the ReplaySubject, so a late subscriber first receives the three
            // most recent items by default; log is the push action that Add subscribes to each
            // child.
            LogEvents = new ReplaySubject<LogItem>(LastNLogs).GetOnNext(out log);

        }
        /// <summary>
        /// Disposing ends all child subscriptions made by Add.
        /// </summary>
        public void Dispose() => cleanup.Dispose();
        public override void Add(IEventLogger item)
        {
            item.LogEvents.Subscribe(log).DisposeWith(cleanup);
        }
    }
    public static class EventLoggerExtension
    {
        public static IDisposable AsSerilogSink( this IEventLogger self )
        {
            return self.LogEvents.Subscribe(item => Serilog.Log.Debug(item.Message));
        }
    }
}
