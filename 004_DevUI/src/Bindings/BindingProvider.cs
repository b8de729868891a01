using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.Bindings;

public class BindingProvider<TType> : IBindingProvider
{
    readonly IBindingProvider<TType> source;

    public IEnumerable<IEntry> Binding => source.Binding;

    public ISignal Changed => source.Changed;

    public BindingProvider(IBindingProvider<TType> source) {
        this.source = source;
        // Wraps the typed selection so untyped consumers read and observe it without being able to
        // set it.
        Selected = new ReadOnlyChangingObject<IEntry>(source.Selected.Changed, () => source.Selected.Value);

    }

    public ICanChange<IEntry> Selected { get; }

    /// <summary>
    /// Forwards to the typed source; the entry is one of the typed entries that Binding hands out.
    /// </summary>
    public void Select(IEntry item) {
        source.Select((IEntry<TType>)item);
    }
}
