/*
 * Ties tracking to a scope's lifetime: the scope is added to the tracker, and when its Disposing
 * signal fires, a local cleanup object is disposed, which runs the remover.
 */
using System;

using NorleRo.CleanUp;

namespace NorleRo.Reactive;

public static class ThreadManagedObjectExtensions
{
    public static void TrackDisposingObject(this ThreadManagedObject self, IScope disposer)
    {
        ICleanUp disoposal = new DisposableObject();
        self.AddObject(disposer, out Action RemoveObject);
        disposer.Disposing.Subscribe(() => disoposal.Dispose(), "TrackDisposingObject").DisposeWith(disoposal);

        disoposal.AddDisposable(Disposables.Do(RemoveObject));
    }
}
