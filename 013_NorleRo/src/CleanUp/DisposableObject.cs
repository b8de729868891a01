using System.Collections.Generic;
using System;

namespace NorleRo.CleanUp
{
    using NorleRo.Linq;
    public class DisposableObject : ICleanUp
    {
        private List<IDisposable> disposables = new List<IDisposable>();

        public virtual void AddDisposable(IDisposable disposable)
        {
            disposables.Add(disposable);
        }

        public virtual void Dispose()
        {
            try
            {
                // Reversing first releases the most recently added resource first, so later
                // resources that depend on earlier ones go before them. Reverse works in place, so
                // a second Dispose call walks the list in the original order.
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
