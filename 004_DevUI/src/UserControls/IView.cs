/*
 * Disposable view that reports its updates through the ViewUpdated signal.
 */
using System;
using NorleRo.Reactive;

namespace DevUI.UserControls
{
    public interface IView : IDisposable
    {
        public ISignal ViewUpdated { get; }
    }
}
