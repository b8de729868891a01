/*
 * Progress display with info and value labels, set from a value and a total.
 */
using DevUI.WinForms;

namespace DevUI.UserControls;

public interface IProgressBarPanel
{
    ILabel ProgressInfo { get; }
    ILabel ProgressValue { get; }

    void SetProgress(int value, int total);
}
