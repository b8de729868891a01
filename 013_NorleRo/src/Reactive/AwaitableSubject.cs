using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using NorleRo.CleanUp;
using NorleRo.Linq;

namespace NorleRo.Reactive;

/// <summary>
/// Subject whose task handlers can be awaited in order through OnNextAwaitable.
/// </summary>
public class AwaitableSubject<TType> : SubjectDecorator<TType>, IAwaitableObservable<TType>
{
    private List<TaskDelegate<TType>> handlers = new List<TaskDelegate<TType>>();

    public override void OnNext(TType value)
    {
        base.OnNext(value);

        // fire and forget
        this.handlers.ToList().ForEach(h => h(value));
    }

    /// <summary>
    /// Handlers run one after another on a pool thread; the returned task fails if one of them
    /// throws.
    /// </summary>
    public Task OnNextAwaitable(TType value)
    {
        base.OnNext(value);

        return handlers.Empty()
                   ? Task.CompletedTask
                   : Task.Run(async () =>
                              {
                                  foreach (TaskDelegate<TType> awaitable in handlers.ToArray())
                                      await awaitable(value);
                              });
    }

    /// <summary>
    /// The handler list has no locking; handlers run from a copy, so adding or removing while they
    /// run leaves the current run as it was.
    /// </summary>
    public IDisposable Subscribe(TaskDelegate<TType> awaitable)
    {
        handlers.Add(awaitable);
        return Disposables.Do(() => handlers.Remove(awaitable));
    }
}
