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
        this.handlers.ForEach(h => h(value));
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
                                  foreach (TaskDelegate<TType> awaitable in handlers)
                                      await awaitable(value);
                              });
    }

    /// <summary>
    /// The handler list has no locking, so adding or removing while it is being iterated can throw.
    /// </summary>
    public IDisposable Subscribe(TaskDelegate<TType> awaitable)
    {
        handlers.Add(awaitable);
        return Disposables.Do(() => handlers.Remove(awaitable));
    }
}
