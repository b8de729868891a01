/*
 * Status bar with a process info label and a progress bar.
 */
using DevUI.Controls;
using DevUI.WinForms;

namespace DevUI.UserControls;

public interface IStatusBarPanel
{
    ILabel ProcessInfo { get; }
    IProgressBar ProgressBar { get; }
}
