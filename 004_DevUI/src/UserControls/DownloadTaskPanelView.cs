/*
 * Drives a download task panel from the download manager's progress stream. Each update below 100
 * percent puts the panel in its progress state and updates the caption and bar. At 100 percent or
 * more it shows a bold green completed status, hides the clear button and completes the Signal
 * promise. An error in the stream shows a bold red error status with the exception message and
 * fails the promise with that exception. Both status messages switch the panel to its completed
 * state, the clear button returns it to setup, and the subscription is disposed with the view.
 */
using DevUI.Bindings;
using DevUI.Formating;
using DevUI.UserControls.DataDownload;
using DevUI.WinForms;
using IxdaVel.Types;
using NorleRo.CleanUp;
using NorleRo.Processing;
using NorleRo.Reactive;

using static DevUI.Bindings.BindingControllerExtensions;
using static DevUI.WinForms.ListBindingExtensions;

namespace DevUI.UserControls;
public class DownloadTaskPanelView : BaseView, IDownloadTaskPanelView {
    private readonly IDownloadTaskPanel
        taskPanel;

    private readonly IDownloadManager
        downloadManager;

    private VASDataType type { get => downloadManager.Type; }
    private FontFormatProvider<string> formatter =
        new FontFormatProvider<string>()
            .Add("Error", builder => builder
                .Color(Color.Red)
                .Style(FontStyle.Bold))
            .Add("Success", builder => builder
                .Color(Color.Green)
                .Style(FontStyle.Bold));

    /// <summary>
    /// Completed when progress reaches 100 percent and failed with the stream's exception on error;
    /// callers only see it through Signal.
    /// </summary>
    private Promise<bool>
        signal = new Promise<bool>();

    public IPromise<bool>
        Signal { get => signal; }

    public DownloadTaskPanelView(IDownloadTaskPanel taskPanel, IDownloadManager downloadManager) {
        this.taskPanel = taskPanel;
        this.downloadManager = downloadManager;
        downloadManager.Progress.Stream.Subscribe(progress => {
            // Comparing with >= means any value at or past 100, such as 101, counts as completion
            // rather than progress.
            if (progress.Percent >= 100) this.showCompleted();
            else this.setProgress(progress);
        }, exception => {
            this.showError(exception);
            signal.OnError(exception);
        }).DisposeWith(this);

        // Clearing only switches the panel back to setup; the promise is left as it is.
        taskPanel.ClearButton.OnClickHandler = ResetState;
    }

    private void setProgress(IProgress progress) {
        // The state is switched only when the panel is not already in progress, so a run of
        // updates switches it once.
        if (taskPanel.CurrentState != DownloadTaskState.Progress) showProgress();
        taskPanel.ProgressLabel.Caption = $"Downloading {type} data ({progress.CurrentPosition}/{progress.TotalPosition})";
        taskPanel.Progress.SetPosition(progress.CurrentPosition, progress.TotalPosition);
    }

    private void showProgress() {
        taskPanel.SwitchState(DownloadTaskState.Progress);
    }

    private void showCompleted() {
        showStatus(FormatedString.Set($"{type} Data: Download Completed", formatter.FromKey("Success")));
        taskPanel.ClearButton.IsVisible = false;
        signal.OnCompleted();
    }

    private void showError(Exception exception) {
        showStatus(FormatedString.Set($"{type} Download Error: {exception.Message}", formatter.FromKey("Error")));
    }

    private void showStatus(FormatedString statusText) {
        taskPanel.StatusLabel.Caption = statusText;
        taskPanel.SwitchState(DownloadTaskState.Completed);
    }

    public void ResetState() {
        taskPanel.SwitchState(DownloadTaskState.Setup);
    }
}
