using DevUI.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DevUI.WinForms
{
    public static class IComboBoxBindingExtensions
    {
        /// <summary>
        /// Bindet die Eingabe in eine <see cref="IComboBox"/> an ein <see cref="IDynamicProperty{T}"/> des Typs <see cref="string"/>.
        /// </summary>
        /// <param name="self">Die <see cref="IComboBox"/>, die gebunden werden soll.</param>
        /// <param name="items">Werte der Selection</param>
        /// <returns>Ein Element des Typs <see cref="IDisposable"/>, über welches die Verbindung aufgehoben werden kann.</returns>
        public static IDisposable Bind(this IComboBox self, out IDynamicProperty<string> selected, params string[] items) =>
            self.Bind(out selected, items.Select(i => (i, i)).ToArray());

        /// <summary>
        /// Bindet die Eingabe in eine <see cref="IComboBox"/> an ein <see cref="IDynamicProperty{T}"/> des Typs <typeparamref name="TValue"/>.
        /// </summary>
        /// <param name="self">Die <see cref="IComboBox"/>, die gebunden werden soll.</param>
        /// <typeparam name="TValue">Die Art des Typen des Entrys.</typeparam>
        /// <param name="items">Werte der Selection</param>
        /// <returns>Ein Element des Typs <see cref="IDisposable"/>, über welches die Verbindung aufgehoben werden kann.</returns>
        public static IDisposable Bind<TValue>(this IComboBox self, out IDynamicProperty<TValue> selected, IEnumerable<IEntry<TValue>> items) =>
            self.Bind(out selected, items.Select(i => (i.Value, i.Name)).ToArray());

        /// <summary>
        /// Enum entries are labelled with the enum value's string form.
        /// </summary>
        public static IDisposable Bind<TEnum>(this IComboBox self, out IDynamicProperty<TEnum> selected, IEnumerable<TEnum> items) where TEnum : Enum =>
                self.Bind(out selected, items.Select(i => (i, $"{i}")).ToArray());

        /// <summary>
        /// The entry label comes from each item's Name.
        /// </summary>
        public static IDisposable BindNames<TNamed>(this IComboBox self, out IDynamicProperty<TNamed> selected, IEnumerable<TNamed> items) where TNamed : IHasName =>
                self.Bind(out selected, items.Select(i => (i, i.Name)).ToArray());

        /// <summary>
        /// Bindet die Eingabe in eine <see cref="IComboBox"/> an ein <see cref="IDynamicProperty{T}"/> des Typs <typeparamref name="TType"/>.
        /// </summary>
        /// <param name="self">Die <see cref="IComboBox"/>, die gebunden werden soll.</param>
        /// <typeparam name="TType">Ein beliebiger Typ, der verbunden werden soll.</typeparam>
        /// <param name="items">Die verschiedenen Typen dieser ComboBox inklusive Namen.</param>
        /// <returns>Ein Element des Typs <see cref="IDisposable"/>, über welches die Verbindung aufgehoben werden kann.</returns>
        public static IDisposable Bind<TType>(this IComboBox self, out IDynamicProperty<TType> selected, params (TType, string)[] items)
        {
            // Every overload ends here, so an empty item list from any of them is rejected; the
            // first item becomes the initial selection.
            if (items.Length == 0)
                throw new ArgumentException("Items cannot be empty");

            // Entry ids start at 1 and rise by one in item order, so three items get ids 1, 2 and
            // 3.
            var ID = 1;
            // ToList runs the Select once, so each id is assigned a single time and lookups below
            // reuse the same Entry objects.
            var values = items.Select(i => new Entry<TType>(ID++, i.Item2, i.Item1)).ToList();

            var bus = new ObservableList<Entry<TType>>();
            bus.UpdateSource(values);


            var first = values.First();

            var prop = new Changeable<TType>(first.Value);

            // The combo box starts on the first entry, matching the initial value of the property.
            var bind = bus.BindCombobox(self, first, out var _uiSelected);

            // The shared flag stops the two subscriptions from echoing each other: a UI change
            // sets the property, and the property change does not write back to the UI.
            var sign = new SyncFlag("Bind");

            var sender = new object();

            var left = _uiSelected.Subscribe(sign.DoLocked<Entry<TType>>(entry =>
            {
                prop.Set(entry.Value);
            }), "Bind");

            // When the property is set to a value that matches no entry, the combo box keeps its
            // current selection.
            var right = prop.Subscribe(sign.DoLocked<TType>(v =>
            {
                // Matching uses Equals on the value, so with duplicate values the first entry in
                // item order is selected.
                var value = values.Where(entry => entry.Value.Equals(v)).FirstOrDefault();
                if (value is not null)
                    _uiSelected.Set(sender, value);
            }), "Bind");

            var subscriptions = Disposables.Collect(left, right);

            selected = prop;


            // Disposing the result removes the combo box binding and both subscriptions together.
            return Disposables.Collect(bind, subscriptions);
        }
    }


}
