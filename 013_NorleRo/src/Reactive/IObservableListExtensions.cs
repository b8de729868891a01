/*
 * Creates projected views of an observable list, backed by ObservableListProxy. The plain-cast
 * overload wraps each result in an Optional and forwards to the Optional overload, which builds
 * the proxy.
 */
using System;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

public static class IObservableListExtensions
{
    public static IObservableList<TTarget> Convert<TSource, TTarget>(this IObservableList<TSource> self, Func<TSource, TTarget> cast)
        where TSource : IHasID
        where TTarget : IHasID =>
        self.Convert(source => new Optional<TTarget>(cast(source)));

    public static IObservableList<TTarget> Convert<TSource, TTarget>(this IObservableList<TSource> self, Func<TSource, Optional<TTarget>> cast)
        where TSource : IHasID
        where TTarget : IHasID =>
            new ObservableListProxy<TSource, TTarget>(self, cast);
}
