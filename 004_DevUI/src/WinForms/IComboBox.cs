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
    public interface IComboBox : IControl
    {
        /// <summary>
        /// Fills the combo box from the channel using the display text; disposing the result ends
        /// the binding.
        /// </summary>
        IDisposable BindCombobox<TValue>(
            IChannel<TValue> source, 
            TextProvider<TValue> displayText) where TValue : IHasID;
    }
}
