using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Reactive;

namespace NorleRo.Interfaces;

/// <summary>
/// A completable whose Success tells the outcome once it has completed.
/// </summary>
public interface ICompletableResult : ICompletable
{
}

/// <summary>
/// A result that completes later and then may hold a value.
/// </summary>
public interface ICompletableResult<TValue> : IOptional<TValue>, IHasResult
{
    bool HasCompleted { get; }
    ISignal Completed { get; }
}
