using System.Reactive.Subjects;

namespace NorleRo.Reactive
{
    /// <summary>
    /// Every Notify pushes the same shared object into the throttle, and how bursts within the span
    /// are collapsed is left to ThrottledSubject.
    /// </summary>
    public class ThrottledSignal(TimeSpan span) : Signal
    {
        private readonly ThrottledSubject<object> throttle = new(span);

        public override void Notify()
        {
            throttle.OnNext(empty);
        }

        public override IDisposable SubscribeObserver(ISignalObserver subscriber)
        {
            return throttle.Subscribe(_ => subscriber.OnSignal());
        }

        private static readonly object empty = new();
    }

    public static class ThrottledSignalExtensions
    {
        /// <summary>
        /// A signal that passes the source's signals on at most once per span; the subscription
        /// to the source is handed out so the caller can end it.
        /// </summary>
        public static ISignal Throttle(this ISignal self, TimeSpan span, ref IDisposable subscription)
        {
            var throttled = new ThrottledSignal(span);
            subscription = self.Subscribe(throttled.Notify);
            return throttled;
        }
    }
}
