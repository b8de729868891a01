/*
 * Text box with a changeable input value and an InputAction stream of confirm, abort and clear;
 * its caption can also be set without raising an event.
 */
using System;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using DevUI.Formating;

namespace DevUI.WinForms
{
    public enum InputAction
    {
        Confirm,
        Abort, 
        Clear
    }

    public interface ITextBox : IControl
    {
        void SelectText();
        ICanChange<string> Input { get; }
        IObservable<InputAction> ControlInput { get; }
        void SetCaption_NoEvent(FormatedString caption);
        void Focus();
    }
}
