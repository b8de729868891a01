/*
 * Stacks a caption, a progress bar and a "current / total" label, and updates the bar and the text
 * together on the control's thread.
 */
using DevUI.Controls;
using DevUI.WinForms;

namespace DevUI.UserControls;

/// <summary>
/// Progress panel: a caption, the progress bar and the value as "current / total".
/// </summary>
public class TotalProgressBar : UserControl, IProgressBarPanel
{
    private readonly Label lab_Info = new() { AutoSize = true, Dock = DockStyle.Top };
    private readonly ProgressBar progressBar = new() { Dock = DockStyle.Top, Height = 30 };
    private readonly Label lab_Value = new() { AutoSize = true, Dock = DockStyle.Top };

    public TotalProgressBar()
    {
        // With Dock Top the last control added docks topmost, so adding in reverse puts the
        // caption first, then the bar, then the value.
        Controls.Add(lab_Value);
        Controls.Add(progressBar);
        Controls.Add(lab_Info);
        ProgressInfo = lab_Info.AsInterface();
        ProgressValue = lab_Value.AsInterface();
    }

    public ILabel ProgressInfo { get; }
    public ILabel ProgressValue { get; }

    public void SetProgress(int value, int total) => this.InvokeOrCallOrWhatever(() =>
    {
        // A total of 0 still gives a maximum of 1, and the value is clamped because a Value
        // outside the range throws. For example, (7, 5) shows a full bar with the text "7 / 5".
        progressBar.Maximum = Math.Max(total, 1);
        progressBar.Value = Math.Clamp(value, 0, progressBar.Maximum);
        lab_Value.Text = $"{value} / {total}";
    });
}
