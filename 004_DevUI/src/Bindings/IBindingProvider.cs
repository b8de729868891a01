/*
 * Declares the untyped and typed provider contracts. Each exposes an entry list, a changeable
 * selection and a Select method, and signals changes through ICanChange.
 */
using System.Collections.Generic;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.Bindings
{
    public interface IBindingProvider : ICanChange
    {
        IEnumerable<IEntry> Binding { get; }
        ICanChange<IEntry> Selected { get; }

        void Select(IEntry item);
    }

    public interface IBindingProvider<TType> : ICanChange
    {
        ICanChange<IEntry<TType>> Selected { get; }
        IEnumerable<IEntry<TType>> Binding { get; }

        void Select(IEntry<TType> item);
    }
}
