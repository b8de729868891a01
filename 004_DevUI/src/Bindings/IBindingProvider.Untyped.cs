/*
 * Untyped contract: an entry list plus a changeable, selectable current entry.
 */
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.Bindings;

public interface IBindingProvider : ICanChange
{
    IEnumerable<IEntry> Binding { get; }

    ICanChange<IEntry> Selected { get; }

    void Select(IEntry item);

}
