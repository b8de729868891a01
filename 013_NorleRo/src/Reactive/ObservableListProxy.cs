/*
 * Mirrors a source observable list into a list of the target type. On each source update the whole
 * item set is cast, passed through SelectValues and WhiteFilter, and then replaces the content of
 * the internal ObservableListSource. Added, Removed, Changed, Count and indexing all read from
 * that internal list.
 */
#nullable enable
using NorleRo.CleanUp;
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Reactive;

public class ObservableListProxy<TSource, TTarget>
    : DisposableObject
     , IObservableList<TTarget>
     where TSource : IHasID
     where TTarget : IHasID
{
    /// <summary>
    /// Being init-only, this is assigned after the constructor has subscribed, so any callback that
    /// runs during construction uses this accept-all default.
    /// </summary>
    public Predicate<TTarget> WhiteFilter { get; init; } = device => true;

    public IObservable<IEnumerable<TTarget>> Added => TargetList.Added;

    public IObservable<IEnumerable<TTarget>> Removed => TargetList.Removed;

    public ISignal Changed => TargetList.Changed;

    public IReadOnlyList<TTarget> Value => TargetList;

    private ObservableListSource<TTarget> TargetList = new();

    public ObservableListProxy(IObservableList<TSource> master, Func<TSource, Optional<TTarget>> cast)
    {
        master.Subscribe(
                    items =>
                    {
                        var filtered = items.Select(cast)
                                            .SelectValues()
                                            .WherePredicate(WhiteFilter);
                        // UpdateSource replaces all content at once, so the target list is rebuilt
                        // on every source update rather than patched.
                        TargetList.UpdateSource(filtered);
                    },
                    true)
              .DisposeWith(this);
    }

    public IEnumerator<TTarget> GetEnumerator() => TargetList.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    public int Count => TargetList.Count;

    public TTarget this[int index] => TargetList[index];
}
