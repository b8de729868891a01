/*
 * Binds IBusComboBox controls to item lists and a selection bus. Every overload ends in a Bind
 * call on the combo box, going through BindNewBus when it must first create the bus. The overloads
 * differ in where the list comes from and how each item's display text is chosen. The generic Bind
 * also keeps a two-way link between the combo box selection and a DynamicProperty.
 */
#region Using

using DevUI.GUI_Elements;
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo;
using NorleRo.Processing;
using NorleRo.Reactive;
using NorleRo.Extensions;
using NorleRo.CleanUp;
using System.Reactive.Linq;
using NorleRo.Logging;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;
using DevUI.Bindings;
using NorleRo.Linq;

#endregion

namespace DevUI.WinForms
{
    public static class ComboBoxExtensions
    {
        /// <summary>
        /// Each string serves as both the value and the display text.
        /// </summary>
        public static IDisposable Bind(this IBusComboBox self, out IDynamicProperty<string> selected, params string[] items)
            => self.Bind(out selected, items.Select(i => (i, i)).ToArray());
        public static IDisposable Bind<TType>(this IBusComboBox self, out IDynamicProperty<TType> selected, params (TType value, string displayText)[] items)
        {
            // An empty list is rejected because the first entry is preselected below.
            if (items.Length == 0) throw new ArgumentException("Items cannot be empty");
            int ID = 1;
            // IDs are assigned once by ToList, starting at 1: items ("a","b") become entries 1 and
            // 2.
            var values = items.Select(i => new Entry<TType>(ID++, i.displayText, i.value)).ToList();

            var list = Observable.Return(values);

            var comboBoxSubscription = list.BindCombobox(self, out var textSelected);
            var selection = textSelected.SubParticipant(nameof(Bind).Internal());
            // The first entry is posted before the property is created, so the property starts
            // with that entry's value.
            selection.Post(values.First());
            var prop = new DynamicProperty<TType>(selection.Value.Value);
            selected = prop;
            return Disposables.Collect(
                textSelected.SubParticipant(nameof(Bind).Internal()).Subscribe(e => prop.Value = e.Value),
                prop.Subscribe(
                (item) =>
                {
                    // Posts only when the value maps to an entry other than the one selected. A
                    // change that came from the combo box therefore does not loop back to it.
                    if (values.ContainsValue(item, out var entry) && selection.Value.ID != entry.ID)
                    {
                        selection.Post(entry);
                    }
                }, true),
                comboBoxSubscription);
        }

        public static IDisposable BindCombobox<TValue>(this IObservable<IReadOnlyList<TValue>> self, IBusComboBox target, out IBus<TValue> selection)

            where TValue : IEntry
            => self.BindCombobox(target, s => s.Name, out selection);

        public static IDisposable BindCombobox<TValue>(this IObservableList<TValue> self, IBusComboBox target, out IBus<TValue> selection)
            where TValue : IHasID, IHasName
            => self.BindCombobox(target, item => item.Name, out selection);

        public static IDisposable BindCombobox<TValue>(this IObservableList<TValue> self, IBusComboBox target, TextProvider<TValue> displayText, out IBus<TValue> selection)
            where TValue : IHasID
        {

            // Adapts the observable list into an observable of list snapshots so it can reuse the
            // overload below.
            var subject = new TransitiveSubject<IReadOnlyList<TValue>>(onNext => self.Subscribe(changed => onNext(changed), true));

            return subject.BindCombobox(target, displayText: displayText, out selection);
        }

        public static IDisposable BindCombobox<TValue>(this IObservable<IReadOnlyList<TValue>> self, IBusComboBox target, TextProvider<TValue> displayText, out IBus<TValue> selection)
            where TValue : IHasID => target.BindNewBus(self, displayText, out selection);


        public static IDisposable BindDevicesCombobox<TDevice>(this IObservable<IReadOnlyList<TDevice>> self, IBusComboBox target, out IBus<TDevice> selection)
            where TDevice : IDeviceIdentifier
            => target.BindNewBus(self, (device) => device.FriendlyName(), out selection);

        public static IDisposable BindDevices<TDevice>(this IBusComboBox self, IObservable<IReadOnlyList<TDevice>> source, out IBus<TDevice> selection)
            where TDevice : IDeviceIdentifier
                => self.BindNewBus<TDevice>(source, (device) => device.FriendlyName(), out selection);

        /// <summary>
        /// Uses the caller's existing bus instead of creating one.
        /// </summary>
        public static IDisposable BindComboboxAndBus<TDevice>(this IObservable<IReadOnlyList<TDevice>> self, IBusComboBox target, IBus<TDevice> selection)
            where TDevice : IDeviceIdentifier
            => target.Bind<TDevice>(self, (device) => device.FriendlyName(), selection);

        /// <summary>
        /// Creates the bus handed out to the caller, then binds the combo box to the source, the
        /// display text and that bus.
        /// </summary>
        public static IDisposable BindNewBus<TValue>(this IBusComboBox self, IObservable<IReadOnlyList<TValue>> source, TextProvider<TValue> displayText, out IBus<TValue> selection)
            where TValue : IHasID
        {
            var bus = new Bus<TValue>();
            selection = bus;
            return self.Bind(source, displayText, selection);
        }
    }
}
