/*
 * Subscribing delegates: a Subscription takes an action or a value invoker and returns a
 * disposable; IThreadedObservable hands out an observable for a given scope.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

public delegate void Invoker<TArg>(TArg argument);

public delegate IDisposable Subscription(Action action);
public delegate IDisposable Subscription<TValue>(Invoker<TValue> push);

public interface IThreadedObservable<TType>
{
    IObservable<TType> GetObservable(IScope disposal);
}
