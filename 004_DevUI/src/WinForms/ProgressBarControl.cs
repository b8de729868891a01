/*
 * Drives a WinForms ProgressBar as a percentage or marquee indicator. Each update runs through the
 * control's invoke helper, and the computed percent is published to subscribers.
 */
using System.Reactive.Subjects;
using System.Windows.Forms;
using DevUI.Controls;
using DallaDex.Processing;

namespace DevUI.WinForms;

public class ProgressBarControl : IProgressBar, IMarqueeBar {
    readonly ProgressBar pBar;

    Subject<int> precent = new();

    public IObservable<int> PrecentChanged => precent;

    public void SetPercent(int percent) => SetPosition(percent, 100);

    public void SetPosition(int current, int total) => Invoke(() => {
        // Percent is truncated from current/total, so 3 of 8 gives 37. The bar is capped at 100,
        // but the published value is not.
        int percent = (int)(((float)current / (float)total) * 100d);
        pBar.Value = percent > 100 ? 100 : percent;
        pBar.Maximum = 100;
        precent.OnNext(percent);
    });

    public ProgressBarControl(ProgressBar pBar) {
        this.pBar = pBar;
    }

    void Invoke(Action action) => pBar.InvokeOrCallOrWhatever(action);

    public void Start() => Invoke(() => {
        pBar.Style = ProgressBarStyle.Marquee;
    });

    public void Stop() => Invoke(() => {
        pBar.Style = ProgressBarStyle.Continuous;
        SetPercent(0);
    });
}
