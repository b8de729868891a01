/*
 * File selection parts: a select button, a path control and an info label.
 */
using DevUI.WinForms;

namespace DevUI.UserControls;

public interface IFileSelectPanel
{
    IButton SelectFile { get; }
    IControl Path { get; }
    ILabel Info { get; }
}
