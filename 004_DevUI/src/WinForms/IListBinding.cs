/*
 * List binding that takes either a binding provider, returning an IDisposable, or fixed entries
 * with a selection callback, and can select an entry.
 */
using System;
using System.Collections.Generic;
using DevUI.Bindings;
using NorleRo.Interfaces;

namespace DevUI.WinForms
{
    public interface IListBinding
    {
        IDisposable SetBinding(IBindingProvider source);

        void SetBinding(IEnumerable<IEntry> content, Action<IEntry> onSelected);

        void Select(IEntry entry);

    }
}
