/*
 * A parameterless change signal and its subscription plumbing. ISignal.Create builds a Signal and
 * hands back its Notify. The Subscribe extension wraps a plain Action in a SignalObserver named
 * after the caller. Signal keeps a callback list that Notify runs, and registers each observer in
 * an EventSource as well.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using NorleRo.CleanUp;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

public interface ISignal
{
    public IDisposable SubscribeObserver(ISignalObserver onSignal);

    public static ISignal Create(out Action notify)
    {
        var signal = new Signal();
        notify = signal.Notify;
        return signal;
    }
}

public static class ISignalExtensions
{
    public static IDisposable Subscribe(this ISignal self, Action onSignal,
        [CallerMemberName] string caller = "")
    {
        return self.SubscribeObserver(new SignalObserver { Handler = onSignal }.Named(caller));
    }
}

public class SignalObserver : ISignalObserver, IMayHaveName
{
    public string? Name { get; set; }

    public void OnSignal()
    {
        Handler();
    }

    public required Action Handler { get; init; } = () => { };
}

public class Signal : ISignal, ICanChange
{
    private readonly List<Action?> callbacks = [];
    private readonly Future.EventSource subscribers = new();

    public string Name { get; set; } = "";

    public ISignal Changed => this;

    public virtual IDisposable SubscribeObserver(ISignalObserver onSignal)
    {
        var standalonesubscription = subscribers.Subscribe(onSignal);
        // Removal on dispose matches delegates by equality. If the same observer subscribes twice
        // it gets two entries, and each dispose removes one of them.
        callbacks.Add(onSignal.OnSignal);

        return Disposables.Do(() =>
        {
            callbacks.Remove(onSignal.OnSignal);
            standalonesubscription.Dispose();
        });
    }

    public virtual void Notify()
    {
        // Iterating over a copy lets handlers subscribe or unsubscribe during notification. A
        // callback removed mid-pass still runs in this pass, and one added mid-pass waits for the
        // next.
        foreach (var callback in callbacks.ToArray())
            callback?.Invoke();
    }

    public IDisposable Subscribe(Future.IContentObserver source)
    {
        return subscribers.Subscribe(source);
    }

    public virtual void Dispose()
    {
        subscribers.Dispose();
    }

    public void AddDisposable(IDisposable disposable)
    {
        subscribers.AddDisposable(disposable);
    }
}
