/*
 * Observable that also accepts a TaskDelegate subscriber, a callback returning a Task for each
 * pushed value. TaskDelegate comes in a parameterless and a one-argument form, both returning a
 * Task.
 */
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using NorleRo.Attributes;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

public delegate Task TaskDelegate();
public delegate Task TaskDelegate<TArgument>(TArgument argument);

public interface IAwaitableObservable<TType> : IObservable<TType>
{
    IDisposable Subscribe(TaskDelegate<TType> awaitable);
}
