/*
 * Observable list contracts: a countable sequence that also implements ICanChange over an
 * IReadOnlyList, and a variant restricted to items with an ID. Added and Removed each emit a
 * sequence, so a single notification can carry several items.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using NorleRo.Attributes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using ICancelation = NorleRo.Threading.ICancelation;
using NorleRo.CleanUp;

namespace NorleRo.Reactive;

public interface IObservableList<TType> : IEnumerable<TType>, ICanChange<IReadOnlyList<TType>>
{
    Int32 Count { get; }
}

public interface IDynamicList<TItem> : IObservableList<TItem>
    where TItem: IHasID
{
    IObservable<IEnumerable<TItem>> Added { get; }
    IObservable<IEnumerable<TItem>> Removed { get; }
}
