/*
 * Hands out cancellation tokens from an inner CancelTokenSource and tracks whether a token holder
 * is active. RequestToken sets CanBeCanceled, and both disposing its result and calling Cancel
 * clear it, each raising Changed. Once the source is cancelled, the next RequestToken swaps in a
 * fresh source, so new tokens start uncancelled while earlier ones stay cancelled.
 */
using System;
using System.Threading;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace NorleRo.Threading
{
    public class CancelSourceEmitter : ICancelSourceEmitter
    {
        public bool CanBeCanceled { get; private set; } = false;
        public bool CancelationRequested => source.IsCancellationRequested;
        private Signal changed = new Signal();
        private CancelTokenSource source = new CancelTokenSource("source");
        public ISignal Changed => changed;
        public void Cancel()
        {
            source.Cancel();
            CanBeCanceled = false;
            changed.Notify();
        }
        public IDisposable RequestToken(out CancellationToken token)
        {
            CanBeCanceled = true;
            changed.Notify();
            if (source.CancelationRequested)
            {
                source = new CancelTokenSource("RequestToken");
            }
            token = source.Token;
            return Disposables.Do(() =>
            {
                CanBeCanceled = false;
                changed.Notify();
            });
        }
    }
}
