/*
 * Radio button with a settable checked state and a Checked signal.
 */
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.WinForms
{
    public interface IRadioButton : IControl
    {
        public bool IsChecked { get; set; }
        public ISignal Checked { get; }

    }
}
