/*
 * A signal that hands each new subscription to a UniqueDisposable. Disposing the signal disposes
 * that held subscription before the base cleanup.
 */
using NorleRo.CleanUp;

namespace NorleRo.Reactive;

public class Signal_OneObserver : Signal
{
    private readonly UniqueDisposable disposal = new();

    public override IDisposable SubscribeObserver(ISignalObserver onSignal)
    {
        var subscription = base.SubscribeObserver(onSignal);
        disposal.Value = subscription;
        return subscription;
    }

    public override void Dispose()
    {
        disposal.Dispose();
        base.Dispose();
    }
}
