/*
 * Base for views that must implement UpdateContent and expose a ViewUpdated signal.
 */
using NorleRo.Reactive;

namespace DevUI.UserControls;

public abstract class UpdatableBaseView : BaseView, IUpdateableView {
    public abstract void UpdateContent();

    public ISignal ViewUpdated { get; } = new Signal();
}
