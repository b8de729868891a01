/*
 * Extension helpers that attach list boxes and list bindings to selection sources. CreateBinding
 * turns a set of values and display texts into numbered entries and makes the first one selected.
 * It returns a read-only view of the selected value and a callback that selects an entry by value.
 * It then binds the list to that source.
 */
using DevUI.Bindings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.WinForms
{
    public static class ListBindingExtensions
    {
        public static IDisposable Bind(this IListBinding self, IBindingProvider provider) => self.SetBinding(provider);
        public static IDisposable Bind<TType>(this IListBinding self, IBindingProvider<TType> source) => self.Bind(new BindingProvider<TType>(source));
        public static IDisposable Bind(this IListBox self, ICanChange<IEnumerable<IEntry>> binding, Action<IEntry> onSelected)
        => Disposables.Collect(binding.Subscribe(self.Set, true), self.Clicked.Subscribe(onSelected));

        public static IDisposable CreateBinding<TType>(this IListBinding self, out ICanChange<TType> selected, params TType[] items)
            => self.CreateBinding(out selected, out var _, items.Select(i => (Value: i, Text: i.ToString())).ToArray());

        public static IDisposable CreateBinding<TType>(this IListBinding self, out ICanChange<TType> selection, out Action<TType> selector, params TType[] items)
            => self.CreateBinding(out selection, out selector, items.Select(i => (Value: i, Text: i.ToString())).ToArray());

        public static IDisposable CreateBinding<TType>(this IListBinding self, out ICanChange<TType> selected, params (TType Value, string Text)[] items)
            => self.CreateBinding(out selected, out var _, items);

        public static IDisposable CreateBinding<TType>(this IListBinding self, out ICanChange<TType> selection, out Action<TType> selector, params (TType Value, string Text)[] items)
        {
            // IDs start at 1 and follow item order, so items ("a", "b") become entries 1:a and
            // 2:b.
            int id = 1;
            var bindings = items.Select(item => new Entry<TType>(id++, item.Text, item.Value)).ToList();
            var lookup = bindings.AsLookup();

            var source = new BindingProviderSource();
            source.UpdateSource(bindings);
            // An empty item array makes First() throw here.
            source.Set(bindings.First());

            selection = new ReadOnlyChangingObject<TType>(source.Selected.Changed, () =>
                lookup.TryGetValue(source.Selected.Value.ID, out var entry) ? entry.Value : bindings.First().Value);

            selector = (ttype) =>
            {
                // Uses the first entry whose value Equals the argument. If no entry matches, the
                // selection stays as it is.
                var entry = bindings.Where(p => p.Value.Equals(ttype)).FirstOrDefault();
                if (entry is not null) source.Select(entry);
            };


            return self.Bind(source);
        }
    }
}
