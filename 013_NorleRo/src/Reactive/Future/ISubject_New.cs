/*
 * Minimal subject: an observable that values are pushed into through OnNext.
 */
using NorleRo.Attributes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive.Future;
using NorleRo.Threading;

namespace NorleRo.Reactive.Future;

public interface ISubject_New<TValue> : IObservable<TValue>
{
    void OnNext(TValue value);
}
