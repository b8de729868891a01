/*
 * Wraps an observable with a tracker named after the dispatcher; each GetObservable call registers
 * the given scope with that tracker and returns the same observable.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using NorleRo.CleanUp;

namespace NorleRo.Reactive;

public class ThreadedObservable<TType> : IThreadedObservable<TType>
{
    public readonly IObservable<TType> ObservableUntracked;
    private ThreadManagedObject tmo;

    public ThreadedObservable(IObservable<TType> observable, object dispatcher)
    {
        tmo                 = new ThreadManagedObject(dispatcher);
        ObservableUntracked = observable;
    }

    public IObservable<TType> GetObservable(IScope observer)
    {
        tmo.TrackDisposingObject(observer);
        return ObservableUntracked;
    }
}
