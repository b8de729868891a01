/*
 * A module whose completion state and result are held by a private Completable. Subclasses call
 * SetCompleted to publish success or failure to observers of Completed.
 */
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.CleanUp;
using NorleRo.Classes;

namespace Fronend.Modules;

public class AppProcessModule : AppModule, ICompletable, IHasResult
{
    public bool HasCompleted => completable.HasCompleted;
    public ISignal Completed => completable.Completed;
    public CompletableHandler Handler => completable.Handler;
    public bool Success => completable.Success;

    readonly Completable completable = new Completable();

    /// <summary>
    /// When no argument is given, completion is reported as successful.
    /// </summary>
    protected void SetCompleted(bool success = true) => completable.SetCompleted(success);

}
