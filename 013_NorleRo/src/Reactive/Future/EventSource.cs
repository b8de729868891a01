/*
 * Keeps a list of content observers; each Subscribe adds one and returns a disposable that removes
 * that same observer.
 */
using System;
using System.Collections.Generic;

using NorleRo.CleanUp;
using NorleRo.Interfaces;
namespace NorleRo.Reactive.Future;

public class EventSource : DisposableObject, IEventSignalSource
{
    protected List<IContentObserver> observers = new List<IContentObserver>();

    public IDisposable Subscribe(IContentObserver addSource)
    {
        observers.Add(addSource);
        return Disposables.Do(() => observers.Remove(addSource));
    }

    public string Name { get; set; } = "";
}
