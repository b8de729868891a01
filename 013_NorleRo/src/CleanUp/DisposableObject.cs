/*
 * Holds the disposables registered on a scope and disposes them in reverse registration order.
 * Before that it raises a Disposing signal, but only if someone asked for it.
 */
using System.Collections.Generic;
using System;

namespace NorleRo.CleanUp
{
    using NorleRo.Linq;
    using NorleRo.Reactive;
    public class DisposableObject : ICleanUp, IScope
    {
        private List<IDisposable> disposables = new List<IDisposable>();

        // Created on first use: Signal itself holds an EventSource, which is a DisposableObject.
        private Signal? disposing;
        public ISignal Disposing => disposing ??= new Signal();
        public bool IsDisposed { get; private set; }

        public virtual void AddDisposable(IDisposable disposable)
        {
            disposables.Add(disposable);
        }

        public virtual void Dispose()
        {
            // The flag and the signal come before the disposables, so listeners run while
            // registered resources are still undisposed.
            IsDisposed = true;
            disposing?.Notify();
            try
            {
                // Reversing in place makes the most recently added disposable go first. An
                // exception from any of them ends the loop and is swallowed.
                disposables.Reverse();
                disposables.ForEach(d => d.Dispose());
            }
            catch
            {
                // ignore
            }
        }

        public void AddDisposables(params IDisposable[] disp)
        {
            disp.ForEach(AddDisposable);
        }
    }
}
