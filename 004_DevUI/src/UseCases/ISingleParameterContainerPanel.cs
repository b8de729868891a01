/*
 * Container with title, parameter name and close parts, into which an edit control is added.
 */
using DevUI.WinForms;
using System.Windows.Forms;

namespace DevUI.UseCases;

public interface ISingleParameterContainerPanel
{
    ILabel Title { get; }
    ILabel ParameterName { get; }
    IButton Close { get; }

    void AddEditControl(Control control);
}
