/*
 * Merges several signals: subscribing attaches the observer to each current item and returns one
 * disposable that collects all of those subscriptions.
 */
using System;
using System.Linq;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Reactive;

namespace NorleRo.Threading
{
    public class CompositeSignal : CompositeObject<ISignal>, ISignal
    {
        public IDisposable SubscribeObserver(ISignalObserver onSignal) => Disposables.Collect(items.Select(i => i.SubscribeObserver(onSignal)).ToArray());
    }
}
