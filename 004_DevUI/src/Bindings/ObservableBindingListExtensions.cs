/*
 * Mirrors an observable list into a WinForms BindingList, running each add and remove through the
 * control's InvokeOrCallOrWhatever. The subscription is tied to the control through
 * DisposeWithControl. The ListControl overload sets ValueMember and DisplayMember before it builds
 * the mirror.
 */
using System;
using System.ComponentModel;
using DynamicData;
using DevUI.Controls;
using DevUI.Extensions;
using System.Windows.Forms;

namespace DevUI.Bindings
{
    public class ObservableBindingList<T> : BindingList<T>
    {
        public ObservableBindingList(IObservableList<T> dataIn, Control control)
        {
            dataIn.Connect()
                .OnItemRemoved(
                    item => control.InvokeOrCallOrWhatever(() =>
                    {
                        // Skips the removal when this list no longer holds the item.
                        if (Contains(item)) 
                            Remove(item);
                    }
                ), true)
                .OnItemAdded(t => control.InvokeOrCallOrWhatever(() => Add(t)))
                .Subscribe()
                .DisposeWithControl(control);
        }
    }


    public static class ObservableBindingListExtensions
    {
        public static ObservableBindingList<TType> AsBindingList<TType>(this IObservableList<TType> source, Control control)
            => new ObservableBindingList<TType>(source, control);

        public static ObservableBindingList<TType> AsBindingList<TType>(this IObservableList<TType> source, ListControl control, string ValueMember, string DisplayMember)
        {
            // ValueMember is set at once whether or not the handle exists; only DisplayMember
            // waits for handle creation.
            control.ValueMember = ValueMember;
            /// Maintains control's bindingdata even if handle has not been created.
            if (control.IsHandleCreated)
                control.DisplayMember = DisplayMember;
            else
                control.HandleCreated += (ss, ee) =>
                {
                    // Clearing DisplayMember first makes the next assignment a real change even
                    // when the value is the same as before.
                    control.DisplayMember = null;
                    control.DisplayMember = DisplayMember;
                };
            return source.AsBindingList(control);
        }
    }
}
