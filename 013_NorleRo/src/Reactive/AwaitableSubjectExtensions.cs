/*
 * Subscribes an async handler, using the awaitable path when the source supports it, otherwise as
 * a plain callback that is not awaited.
 */
using System;

namespace NorleRo.Reactive;

public static class AwaitableSubjectExtensions
{
    public static IDisposable Subscribe<TType>(IObservable<TType> self, TaskDelegate<TType> awaitable)
    => self is IAwaitableObservable<TType> awaitableSource
           ? awaitableSource.Subscribe(awaitable)
           : self.Subscribe(async v => await awaitable(v));

    
}
