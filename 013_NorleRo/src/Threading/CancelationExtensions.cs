/*
 * Bridges an ICancellationSource to a standard token: a new CancellationTokenSource is created and
 * cancelled from the callback registered through SetCancelationCallback.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Threading;

namespace NorleRo.Threading
{
    //Cancelation
    public static class CancelationExtensions
    {
        public static CancellationToken AsToken(this ICancellationSource self)
        {
            var tokenSource = new CancellationTokenSource();
            self.SetCancelationCallback(() => tokenSource.Cancel());
            return tokenSource.Token;
        }
    }
}
