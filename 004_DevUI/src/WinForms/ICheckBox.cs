/*
 * Check box with an observable stream of checked changes; SetChecked's sendEvent, true by default,
 * chooses whether an event is sent.
 */
using System;
using NorleRo.Classes;

namespace DevUI.WinForms
{
    public interface ICheckBox : IControl
    {
        IObservable<bool> CheckedChanged { get; }
        bool IsChecked { get; set;  }
        void SetChecked(bool isChecked, bool sendEvent = true);
    }
}
