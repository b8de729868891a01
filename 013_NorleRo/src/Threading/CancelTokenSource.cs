/*
 * Wraps a CancellationTokenSource together with an observable bool flag, exposing the flag's
 * change signal as both Canceling and Changed. The name defaults to the calling member's name
 * through CallerMemberName.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Testing;

namespace NorleRo.Threading
{
    [DebuggerDisplay("{Name}")]
    public class CancelTokenSource : ICancelTokenSource, ICancelEvent
    {
        public string Name { get; } = "Cancelation Source";
        /// <summary>
        /// The setter discards assigned values; only Cancel changes the flag.
        /// </summary>
        public bool CancelationRequested { get => isCanceled.Value; set { } }
        private readonly CancellationTokenSource tokenSource;
        public CancellationToken Token => tokenSource.Token;
        public bool IsCancellationRequested => tokenSource.IsCancellationRequested;
        private readonly Changeable<bool> isCanceled = new Changeable<bool>(false);
        public ISignal Canceling => isCanceled.Changed;
        public ISignal Changed => Canceling;
        public bool CanBeCanceled => true;
        public CancelTokenSource([CallerMemberName]string name = "")
        {
            this.Name = name;
            tokenSource = new CancellationTokenSource();
        }
        public virtual void Cancel()
        {
            // The flag is set before the token is cancelled, so code run by token callbacks
            // already reads CancelationRequested as true.
            isCanceled.Value = true;
            tokenSource.Cancel();
        }

        public void AddCancelation(ICanCancel other, out Action dispose)
        {
            dispose = () => { };
        }
    }
}
