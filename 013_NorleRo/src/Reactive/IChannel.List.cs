/*
 * List channel over items with an ID: the list itself, its value as a read-only list, a Selected
 * bus, and a Refresh call.
 */
using System.Collections;
using System.Collections.Generic;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

public interface IChannel<TValue> : IObservableList<TValue>, IEnumerable<TValue>, IHasValue<IReadOnlyList<TValue>>
    where TValue : IHasID
{
    IBus<TValue> Selected { get; }
    void Refresh();
}
