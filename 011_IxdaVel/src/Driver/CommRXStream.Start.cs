using System.Reactive.Linq;
using NorleRo.Classes;

namespace IxdaVel.Driver;

internal partial class CommRXStream
{
    /// <summary>
    /// Reads blocks of at most countWindow bytes from the opened handle until the stream is
    /// disposed or the handle closes. With TakeLast an FTDI handle hands its whole buffer, cut to
    /// the window; otherwise each block waits up to timeOut for countWindow bytes. Empty or failed
    /// reads forward nothing.
    /// </summary>
    private IObservable<ByteArray> startStream(ICommHandle handle, int countWindow, TimeSpan timeOut)
    {
        return Observable.Create<ByteArray>(async (observer, token) =>
        {
            try
            {
                while (!token.IsCancellationRequested && handle.IsOpen)
                {
                    bool fromBuffer = TakeLast && handle is FTDIHandle;
                    Failable<ByteArray> block = fromBuffer
                        ? await takeFromLast((FTDIHandle)handle, countWindow)
                        : await handle.Receive(countWindow, "RX stream", (uint)timeOut.TotalMilliseconds);

                    if (block.Failed || block.Value.Length == 0)
                    {
                        // a buffer read or a failing handle returns at once, so wait before
                        // polling again
                        await Task.Delay(timeOut, token);
                        continue;
                    }
                    observer.OnNext(block.Value);
                }
            }
            catch (OperationCanceledException) { }
            observer.OnCompleted();
        });
    }
}
