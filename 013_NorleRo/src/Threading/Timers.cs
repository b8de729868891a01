/*
 * Static timing helpers built on thread-pool tasks and Thread.Sleep: a timeout check for
 * synchronous code, delayed callbacks, a windowed invoker that keeps only the last action per
 * window, throttled calls, batching of arguments, and abortable or restartable delays backed by
 * CountDownTimer. Run schedules a callback by sleeping a pool thread for the delay and then
 * continuing with it, so each pending delay occupies one pool thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Testing;

namespace NorleRo.Threading
{
    public static class Timers
    {
        /// <summary>
        /// Returns true when unSaveCode has not finished within the timeout, and also when it
        /// throws, since isTimeout is cleared only after a normal return; after a timeout the call
        /// keeps running in the background.
        /// </summary>
        public static bool TimeoutCall(TimeSpan timeout, Action unSaveCode)
        {
            bool isTimeout = true;
            var call = Task.Run(() =>
            {
                unSaveCode();
                isTimeout = false;
            });
            Task.WaitAny(new[] { call }, timeout);
            return isTimeout;
        }

        public static ITimer Create(TimeSpan time, Action ellapsed) => new SimpleTimer(time, ellapsed);
        /// <summary>
        /// Milliseconds are truncated by the uint cast, so 1.9 ms becomes 1 ms.
        /// </summary>
        public static void Run(TimeSpan time, Action ellapsed) => Run((uint)time.TotalMilliseconds, ellapsed);
        public static void Run(uint time, Action ellapsed)
        {
            WaitAsync(time).ContinueWith(handler => ellapsed());
        }
        
        /// <summary>
        /// Example: actions A, B and C arrive within one window. A starts the timer, and when it
        /// fires only C runs while A and B are dropped. The next action after that starts a new
        /// window.
        /// </summary>
        public static Invoker Windowed(TimeSpan throttle, bool newThread = false)
        {
            var calls = new List<Action>();
            return new Invoker(action =>
            {
                bool lastCallFinished = false;
                lock (calls)
                {
                    // The empty-list check and the add happen under one lock, so exactly one
                    // caller per window starts the timer.
                    lastCallFinished = calls.Count == 0;
                    calls.Add(action);
                }
                if (lastCallFinished)
                {
                    Run(throttle, () =>
                    {
                        Action? _call = null;
                        lock (calls)
                        {
                            _call = calls.LastOrDefault();
                            calls.Clear();
                        }
                        if (_call != null)
                        {
                            if (newThread) Task.Run(_call);
                            else _call();
                        }
                    });
                }
            });
        }
        public static Action ThrottledCall(TimeSpan throttle, Action call)
        {
            var signal = new ThrottledSignal(throttle);
            signal.Subscribe(call, nameof(ThrottledCall));
            return new Action(signal.Notify);
        }
        public static void ThrottledCall(TimeSpan throttle, Action call, out Action throttledCall)
        {
            throttledCall = ThrottledCall(throttle, call);
        }
        public static void ThrottledCall<TArg>(TimeSpan throttle, Action<TArg> call, out Action<TArg> throttled)
        {
            var subject = new ThrottledSubject<TArg>(throttle);
            subject.Subscribe(call);
            throttled = val => subject.OnNext(val);
        }
        /// <summary>
        /// Batches arguments: the first call of a window starts the timer, later ones go into a
        /// ConcurrentBag, and on expiry the bag is drained into one list for collectedCalls. While
        /// a batch is drained and delivered, updating makes new calls wait. With DontDelayFirst,
        /// the first argument of a window is delivered at once as a single-element list and is not
        /// part of the batch. The returned action returns at once, and bag order is not preserved.
        /// </summary>
        public static Action<TArg> CollectAsync<TArg>(TimeSpan throttle, Action<List<TArg>> collectedCalls, bool DontDelayFirst = false)
        {
            ManualResetEventSlim updating = new ManualResetEventSlim(true);
            bool timerStarted = false;
            var calls = new ConcurrentBag<TArg>();
            var runTimer = new Action(() => Run(throttle, () =>
            {
                updating.Reset();
                var batch = new List<TArg>();
                while (calls.TryTake(out var c))
                {
                    batch.Add(c);
                }
                collectedCalls(batch);
                timerStarted = false;
                updating.Set();
            }));
            return new Action<TArg>(async arg => await Task.Run(() =>
            {
                updating.Wait();
                if (!timerStarted)
                {
                    runTimer();
                    timerStarted = true;
                    if (DontDelayFirst)
                    {
                        collectedCalls(arg.ToSingleElementList());
                        return;
                    }
                }

                calls.Add(arg);
            }));
        }

        public static Action<TArg> ThrottledCall<TArg>(TimeSpan throttle, Action<TArg> call)
        {
            return argument => call(argument);
        }
        public static void Wait(uint milliseconds) => Wait(TimeSpan.FromMilliseconds(milliseconds));
        public static Task WaitAsync(TimeSpan timeSpan) => Task.Run(() => Wait(timeSpan));
        public static Task WaitAsync(uint milliseconds) => Task.Run(() => Wait(milliseconds));
        public static void Wait(TimeSpan timeSpan) => Thread.Sleep(timeSpan);
        public static Action AbortableDelay(TimeSpan time, Action AfterExpiration)
        {
            return new CountDownTimer(time, AfterExpiration).Stop;
        }
        public static void AbortableDelay(TimeSpan time, Action AfterExpiration, out Action abort)
        {
            abort = AbortableDelay(time, AfterExpiration);
        }
        public static void ExtendableDelay(TimeSpan time, Action AfterExpiration, out Action reset)
        {
            reset = new CountDownTimer(time, AfterExpiration).ResetTimer;
        }
    }
}
