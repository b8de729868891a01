using System;
using System.Reactive.Subjects;
using NorleRo.CleanUp;

namespace NorleRo.Reactive;

/// <summary>
/// A promise that ignores values and errors and completes every subscriber immediately.
/// </summary>
/// <typeparam name="TType"></typeparam>
public class EmptyPromise<TType>
    : Promise<TType>
{
    /// <summary>
    /// Values and errors are dropped.
    /// </summary>
    public override void OnError(Exception error)
    {
    }

    public override void OnNext(TType value)
    {
    }

    /// <summary>
    /// The observer gets completed at once through a throwaway subject; the returned handle does
    /// nothing because there is nothing left to release.
    /// </summary>
    public override IDisposable Subscribe(IObserver<TType> observer)
    {
        var s = new Subject<TType>();
        s.Subscribe(observer);
        s.OnCompleted();
        return Disposables.DoNothing;
    }
}
