using HandheldUpdateApp.UI;
using DallaDex.DataAccess;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Threading;
using static HandheldUpdateApp.UI.TerminalUpdater;

namespace HandheldUpdateApp.Domain;


/// <summary>
/// Passes backup progress, messages and errors into the UI binding; every update calls changed so
/// the view redraws.
/// </summary>
public class BackupStream
(
    Action changed,
    Binding state
) : CancelTokenSource, IBackupStream
{
    /// <summary>
    /// The backup and restore runs hand in only the binding; its NotifyChanged redraws the view.
    /// </summary>
    public BackupStream(Binding state) : this(state.NotifyChanged, state) { }

    private DeviceActivity worker => state.Activity;
    public Signal Ongoing { get; private set; }

    /// <summary>
    /// The overall steps of the run go to the activity's Current and Total.
    /// </summary>
    public ProgressSink Progress { get; } = new ProgressSink(pr =>
    {
        state.Activity.Current = pr.Current;
        state.Activity.Total = pr.End;
        changed();
    });

    public void Notify(string message)
    {
        worker.CurrentTaskInfo = message;
        changed();
    }

    public void Report(Exception exception)
    {
        worker.Error = AppExceptions.Friendly(exception);
        changed();
    }

    public ProgressSink RequestProgressSink(string name)
    {
        // Each new sink starts a fresh sub-progress, so a previous step's counts do not carry into
        // the next.
        worker.SubProgress = new();
        return new ProgressSink(pr =>
        {
            worker.SubProgress.Current = pr.Current;
            worker.SubProgress.Total = pr.End;
            changed();
        });
    }


}
