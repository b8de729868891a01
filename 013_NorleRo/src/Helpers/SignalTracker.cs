/*
 * Keeps a list of items and removes each one when the signal chosen for it fires. Subscriptions
 * are tied to the tracker's disposal, and CompletableTracker uses each item's Completed signal.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace NorleRo.Helpers;

public class SignalTracker<TAnything> : DisposableObject
{
    private readonly Func<TAnything, ISignal> removeSignal;

    public IEnumerable<TAnything> Active => this.items;
    private List<TAnything> items = new();

    public SignalTracker(Func<TAnything, ISignal> removeSignal)
    {
        this.removeSignal = removeSignal;
    }

    public void Add(TAnything item)
    {
        items.Add(item);
        // Adding an item twice keeps two entries, each removed by its own subscription.
        removeSignal(item).Subscribe(() => items.Remove(item), "Add").DisposeWith(this);
    }
}

public class CompletableTracker<TCompletable> : SignalTracker<TCompletable> where TCompletable : ICompletable
{
    public CompletableTracker() : base(compl => compl.Completed)
    {
    }
}
