/*
 * Holds a typed list of entries and the currently selected one. Changed is signaled when the list
 * is replaced, and selection changes are raised through a dynamic property.
 */
using NorleRo.Linq;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.Bindings;

public class BindingProviderSource<TType> : IBindingProvider<TType> {
    DynamicProperty<IEntry<TType>> selected;
    public ICanChange<IEntry<TType>> Selected => selected;
    public ISignal Changed => changed;

    public BindingProviderSource(TType defaultElement) : this(DeviceConfigEntry.Empty.AddValue(defaultElement)) { }

    public IEnumerable<IEntry<TType>> Binding { get; private set; } = new List<IEntry<TType>>();
    Signal changed = new();

    /// <summary>
    /// While Set is assigning, this flag makes Select return early, so Select calls made by
    /// listeners during that change are dropped instead of re-entering.
    /// </summary>
    bool muteFeedback = false;

    public BindingProviderSource(IEntry<TType> defaultElement) {
        selected = new(defaultElement);
    }

    public void Select(IEntry<TType> item) {
        if (muteFeedback) return;
        selected.Value = item;
    }

    public void Set(IEntry<TType> item) {
        muteFeedback = true;
        selected.Value = item;
        muteFeedback = false;
    }

    public void UpdateSource(IEnumerable<IEntry<TType>> items) {

        Binding = items;
        changed.Notify();
        // For a non-empty list, a selection still present by ID is announced again; otherwise the
        // first entry becomes selected. An empty list keeps the old selection.
        if (items.Count() > 0) {
            if (items.ContainsID(Selected.Value, out _)) selected.NotifyChanged();
            else selected.Value = items.First();
        }
    }
}
