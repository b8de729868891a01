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
}
