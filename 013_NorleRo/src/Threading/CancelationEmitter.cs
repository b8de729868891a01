/*
 * CancelRequest records that cancellation was asked for and runs its required callback;
 * CancelationEmitter exposes the token and requested state of an internal source named "source".
 */
using Serilog;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Logging;

namespace NorleRo.Threading;

public class CancelRequest : ICanCancel
{
    public required CancelMethod Cancelation { get; set; }
    public bool CancelationRequested { get; protected set; }
    public virtual void Cancel()
    {
        // The flag is set before the callback runs, so the callback already sees the request.
        this.CancelationRequested = true;
        this.Cancelation();
    }
}

public class CancelationEmitter : ICanCancel, ITokenSource
{
    CancelTokenSource source { get; } = new("source");
    CancellationToken getToken()
    {
        return source.Token;
    }

    public CancellationToken Token => this.getToken();
    public bool CancelationRequested => this.source.IsCancellationRequested;
    public void Cancel()
    {

    }
}
