/*
 * Parameter selection parts: an add button, a search box and a results field.
 */
using DevUI.WinForms;

namespace DevUI.UserControls;

public interface ISelectParameterPanel
{
    IButton AddButton { get; }
    ITextBox Search { get; }
    ITextField Results { get; }
}
