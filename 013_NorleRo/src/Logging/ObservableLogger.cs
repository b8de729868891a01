/*
 * Passes a stream through unchanged while logging its values, handing each report to a 250 ms
 * windowed invoker that states how many values arrived.
 */
using System;
using System.Reactive.Linq;
using NorleRo.Classes;
using NorleRo.Formatters;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace NorleRo.Logging
{
    public class ObservableLogger<TValue> : IObservable<TValue>, ILog, IOwner
    {
        readonly IObservable<TValue> _observable;
        public bool LoggingEnabled { get; set; }
        public ObservableLogger( PredicateGetter<LogDelegate> doLog, IObservable<TValue> stream, LogSigniature signature )
        {
            { _observable = stream; }
            var calls = 0;
            Invoker staggered = Timers.Windowed(TimeSpan.FromMilliseconds(250), false);
            _observable = stream.Do((value) =>
            {
                if (doLog.TryGet(out var logger ))
                {
                    // calls counts values since the last report and is reset after each one. If
                    // the report runs with calls at 3, the message ends with " (3 changes)"; a
                    // single value adds nothing.
                    calls++;
                    staggered(() =>
                    {
                        var changes = calls > 1 ? $" ({calls} changes)" : "";
                        logger(signature.sender as IOwner ?? IOwner.Fix(signature.sender), () => signature.Purpose + " <- " + Friendly.Anonymous(value) + changes);
                        calls = 0;
                    });
                }
            });


        }
        /// <summary>
        /// Do runs once per subscription, so every subscriber adds to the same counter.
        /// </summary>
        public IDisposable Subscribe(IObserver<TValue> observer) => _observable.Subscribe(observer);
    }
}
