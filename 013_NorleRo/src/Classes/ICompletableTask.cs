using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace NorleRo.Classes;

/// <summary>
/// Disposal comes through IScope, which is an IDisposable. Success comes from IHasResult.
/// </summary>
public interface ICompletableTask : ICompletable, IHasResult,ICancelation,IMayFail,IScope
{
    bool IsRunning { get; }
    bool CanStart { get; }
    void Start();
}

/// <summary>
/// A task that completes with a value.
/// </summary>
public interface ICompletableTask<TValue> : ICompletableTask, ICompletable<TValue>
{
}
