/*
 * Binds observable lists and collections to a combo box and exposes the user's choice as a bus
 * that starts on a given default. The device overloads and the name-based overload all lead into
 * the display-text overload. That overload wraps the list in a TransitiveSubject and passes it,
 * with the bus, to target.Bind. The collection overload binds entries instead, forwards each
 * selected entry's value into its own bus, and disposes both bindings together.
 */
using DevUI.GUI_Elements;
using System;
using DallaDex.FileSystem;
using LanmeDex;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.WinForms
{
    public static class IDeviceListExtensions
    {
        public static IDisposable BindCombobox(
            this IObservableList<IDeviceIdentifier> self,
            IComboBox target,
            out IBus<IDeviceIdentifier> selection)
        {
            // Devices are shown by their string conversion, with the identifier's UNDEFINED value
            // as the starting selection.
            return self.BindCombobox(target, dev => $"{dev}",
            DeviceIdentifier.UNDEFINED, out selection);
        }

        public static IDisposable BindCombobox(
           this IObservableList<DRANOVEXDevice> self,
           IComboBox target,
           out IBus<DRANOVEXDevice> selection)
        {
            return self.BindCombobox(target, dev => $"{dev}", DRANOVEXDevice.UNDEFINED, out selection);
        }


    }
    public static class IChangeablListBindingExtensions
    {
        public static IDisposable BindCombobox<TValue>(
                            this IObservableCollection<TValue> self,
                            IComboBox target,
                            TValue defaultValue,
                            out IBus<TValue> selection) where TValue : IHasID
        {
            // A zero-id entry with empty text wraps the default value, so the entry-level binding
            // has a fallback item of the same type.
            var binding = self.BindCombobox<IEntry<TValue>>(
                target,
                new Entry<TValue>(0, "", defaultValue),
                out var entrySelection);
            var bus = new Bus<TValue>(defaultValue);
            // Each selected entry is unwrapped, and its value is set on the outer bus with the
            // combo box passed as the first argument.
            var subscription = entrySelection.Subscribe(entry => bus.Set(target, entry.Value), "BindCombobox");
            selection = bus;
            // Disposing the result ends both the entry binding and the forwarding subscription.
            return Disposables.Collect(binding, subscription);
        }

        public static IDisposable BindCombobox<TValue>(this IChannel<TValue> self, IComboBox target, TextProvider<TValue> displayText) where TValue : IHasID
        {
            // The receiver and target swap roles here, and the combo box's own extension does the
            // binding.
            return target.BindCombobox(self, displayText);
        }

        /// <summary>
        /// The bus starts on the default value until the list offers items; the box shows each
        /// item by its display text.
        /// </summary>
        public static IDisposable BindCombobox<TValue>(
            this IObservableList<TValue> self,
            IComboBox target,
            TextProvider<TValue> displayText,
            TValue defaultValue,
            out IBus<TValue> selection) where TValue : IHasID
        {
            var bus = new Bus<TValue>(defaultValue);
            selection = bus;
            // The subject reaches the source list only through this callback, which forwards every
            // change notification to the subject's subscribers.
            var list = new TransitiveSubject<IReadOnlyList<TValue>>(onNext => self.Subscribe(changed => onNext(changed), true));
            return target.Bind(list, displayText, bus);
        }

        public static IDisposable BindCombobox<TValue>(
            this IObservableList<TValue> self,
            IComboBox target,
            TValue defaultValue,
            out IBus<TValue> selection) where TValue : IHasID, IHasName
        {
            // Items are displayed by their Name property.
            return self.BindCombobox(target, val => val.Name, defaultValue, out selection);
        }

    }
}
