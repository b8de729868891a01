/*
 * A signal that fires at most once. Later Notify calls do nothing. An observer that subscribes
 * after the first Notify is called at once and gets an empty handle instead of being registered.
 */
using System.Reactive.Disposables;

namespace NorleRo.Reactive;

public class Signal_OneShot : Signal
{
    private bool isSignaled;

    public override IDisposable SubscribeObserver(ISignalObserver onSignal)
    {
        if (isSignaled)
        {
            onSignal.OnSignal();
            return Disposable.Empty;
        }

        return base.SubscribeObserver(onSignal);
    }

    public override void Notify()
    {
        if (isSignaled)
            return;
        isSignaled = true;
        base.Notify();
    }
}
