/*
 * Check box that also carries an ITextBox for text input.
 */
using DevUI.Bindings;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;

namespace DevUI.WinForms
{
    public interface ITextCheckbox : ICheckBox
    {
        ITextBox Input { get; }
    }
}
