/*
 * Joins token sources into one: it counts as cancelled once any member is, Cancel cancels every
 * member and then raises Changed.
 */
using System.Linq;
using System.Threading;
using NorleRo.Classes;
using NorleRo.Reactive;

namespace NorleRo.Threading;

public class CancelTokenSourceComposite : CompositeObject<ICancelTokenSource>, ICancelTokenSource {
    public CancelTokenSourceComposite() : base() { }

    /// <summary>
    /// Each read links the members present at that moment into a new source, so members added later
    /// do not affect a token already handed out.
    /// </summary>
    public CancellationToken Token
        => CancellationTokenSource.CreateLinkedTokenSource(items.Select(i=>i.Token).ToArray()).Token;

    public bool IsCanceled => items.Any(i => i.CancelationRequested);

    public void Cancel() {
        items.ForEach(item => item.Cancel());
        changed.Notify();
    }

    private Signal changed = new Signal();
    public ISignal Changed => changed;

    public bool CancelationRequested => IsCanceled;

    /// <summary>
    /// Only another token source joins the composite; dispose takes it out again.
    /// </summary>
    public void AddCancelation(ICanCancel other, out Action dispose)
    {
        dispose = () => { };
        if (other is ICancelTokenSource source)
        {
            Add(source);
            dispose = () => Remove(source);
        }
    }
}
