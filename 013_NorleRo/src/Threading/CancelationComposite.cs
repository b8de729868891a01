/*
 * Fans one Cancel out to every registered ICanCancel and runs at most once, guarded by
 * CancelationRequested. Registering after cancellation cancels the newcomer at once and stores
 * nothing; otherwise the returned dispose removes it again. PrintContainer builds the debugger
 * text, bracketing nested composites and falling back to IHasName.GetName or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NorleRo.Interfaces;

namespace NorleRo.Threading
{
    [DebuggerDisplay("{PrintContainer()}")]
    public class CancelationComposite : ICancelation
    {
        public void AddCancelation(ICanCancel other, out Action dispose)
        {
            dispose = () => { };
            if (CancelationRequested)
            {
                other.Cancel();
                return;
            }
            cancelations.Add(other);
            dispose = () => cancelations.Remove(other);
        }
        public string PrintContainer() => string.Join(",", cancelations.Select(c => (c is CancelationComposite nested)?$"[nested {nested.PrintContainer()}]" :IHasName.GetName(c)??""));
        private List<ICanCancel> cancelations = new List<ICanCancel>();
        public void Cancel()
        {
            if (CancelationRequested) return;
            CancelationRequested = true;
            cancelations.ForEach(i => i.Cancel());
        }
        public bool CancelationRequested { get; set; } = false;
    }
}
