/*
 * Gives views a read-only completion signal that only subclasses can fire, through
 * NotifyCompleted.
 */
using NorleRo.Reactive;

namespace DevUI.UserControls;
public class DialogView : BaseView {
    private Signal 
        _completed = new();

    public ISignal Completed { get => _completed; }
    protected void NotifyCompleted() => _completed.Notify();
}
