/*
 * Forwards each notification from its own thread-pool task without waiting, so callers return at
 * once and the order of values is not guaranteed.
 */
using System;
using System.Threading.Tasks;

namespace NorleRo.Reactive;

public class TaskSubject<TType> : SubjectDecorator<TType>
{
    public override void OnCompleted() => Task.Run(() => base.OnCompleted());      
      
    public override void OnError(Exception error) => Task.Run(() => base.OnError(error));

    public override void OnNext(TType value) => Task.Run(() => base.OnNext(value));
}
