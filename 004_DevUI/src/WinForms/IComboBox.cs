using System;
using System.Collections.Concurrent;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using DevUI.Formating;
using DevUI.GUI_Elements;

namespace DevUI.WinForms
{
    public interface IComboBox : IControl, IListBinding
    {
        /// <summary>
        /// Fills the combo box from the channel using the display text; disposing the result ends
        /// the binding.
        /// </summary>
        IDisposable BindCombobox<TValue>(
            IChannel<TValue> source, 
            TextProvider<TValue> displayText) where TValue : IHasID;

        /// <summary>
        /// Fills the combo box from the list stream; the picked item is set on the selection bus
        /// and the bus's item is picked in the box.
        /// </summary>
        IDisposable Bind<TValue>(IObservable<IEnumerable<TValue>> source, TextProvider<TValue> displayText, IBus<TValue> selection) where TValue : IHasID;
    }
}
