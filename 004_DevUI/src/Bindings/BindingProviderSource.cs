/*
 * Untyped counterpart that holds entries and a selection, starting from an empty config entry.
 */
using NorleRo.Linq;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.Bindings;

public class BindingProviderSource : IBindingProvider {
    public ICanChange<IEntry> Selected => selected;

    public ISignal Changed => changed;

    public void Select(IEntry item) {
        // Select ignores entries whose ID is absent from the current list, while Set below assigns
        // without checking.
        if (Binding.ContainsID(item, out _))
            selected.Value = item;
    }

    public void Set(IEntry item) {
        selected.Value = item;
    }

    /// <summary>
    /// Replacing the list leaves the selection as it was.
    /// </summary>
    public void UpdateSource(IEnumerable<IEntry> items) {
        Binding = items;
        changed.Notify();
    }


    public IEnumerable<IEntry> Binding { get; private set; } = new List<IEntry>();

    DynamicProperty<IEntry> selected = new(DeviceConfigEntry.Empty);
    Signal changed = new();
}
