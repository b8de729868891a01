using NorleRo.Reactive;
using DevUI.WinForms;

using DallaDex.Communication;
using LanmeDex;
using NorleRo.CleanUp;
using NorleRo.Logging;
using NorleRo.Threading;

using NorleRo.Formating;
using System;
using DevUI.UserControls;
using NorleRo.Interfaces;

namespace DevUI.GUI_Elements;

/// <summary>
/// The IManagePanel manages the content of a StackPanel with a specificly formated 
/// content of a ApplyMagnet-Function.
/// The StackPanel is oriented at the look of the pannels with a console like textlog at 
/// the lower third. 
/// The user can setup the timeformat and toogle the timestamps as well as defining 
/// the threshold at which the log is cleared. (Keeping the programm alive without 
/// an increasing memory usage and K/V recall times)
/// </summary>
public class ApplyMagnetPanelLogView : ApplyMagnePanelViewBase
{
    public int ClearThreshold { get; init; } = 500;
    public bool ShowTimeStamp { get; init; } = true;
    private bool CanClear = true;

    private readonly ITextField LogField;
    private int entryCount = 0;


    public ApplyMagnetPanelLogView(IApplyMagnetLogPanel panel, IDeviceAccessTaskLauncher tasks, IEventLogger logs) : base(panel)
    {
        LogField = panel.Info;
        panel.ClearLog.OnClick(panel.Info.Clear);

        // Starts as a no-op so the first started task can dispose it without a null check; each
        // later task replaces it.
        var currentTask = Disposables.DoNothing;

        // Show Task and Instantly start it
        var dispose = Disposables.Collect(
            logs.LogEvents.Subscribe(LogEvent),
            tasks.StartedTasks.Subscribe(task =>
            {
                // Tears down the previous task's button handlers and subscriptions before wiring
                // the new task, so Abort and Retry act on one task only.
                currentTask.Dispose();

                var cleanup = new DisposableComposite();
                setupButtons(panel, task, out var restartUI, out var abortUI)
                    .DisposeWith(cleanup);

                void Restart()
                {
                    if (task.CanRestart)
                    {
                        task.Restart();
                        restartUI();
                    }
                }

                void Abort()
                {
                    if (task.IsRunning)
                    {
                        task.Kill();
                        abortUI();
                    }
                }

                // Everything for this task lives in one composite; disposing it unhooks the
                // buttons, the progress tracking and the completion handler together.
                currentTask = Disposables.Collect(
                    cleanup,
                    panel.Processing.TrackTasks(tasks),
                    task.Exceptions.Subscribe(err => { }),
                    task.Completed.Subscribe(() =>
                    {
                        // Completion disposes the same composite, so the buttons stop reacting
                        // once the task has finished.
                        currentTask.Dispose();
                    }),
                    panel.Abort.OnClick(Abort),
                    panel.Retry.OnClick(Restart)
                    );

                // The task is started here only if it is not already running, so a task that
                // arrives running is not started twice.
                if (!task.IsRunning) task.Restart();
            })
        );
        // The view is a scope: disposing it ends the log and task subscriptions and the current
        // task's handlers.
        dispose.DisposeWith(this);
        Disposables.Do(() => currentTask.Dispose()).DisposeWith(this);
    }

    private IDisposable autoRestartTimer(IApplyMagnetLogPanel panel, Action Restart)
    {
        var autoRestart = panel.AutoRetry;
        Action<int> printTimer = i => panel.Retry.Caption = $"Retry in ({i})";
        DisposableComposite cleanup = new();

        // No need for a cancel token atm
        bool abortTimer = false;
        var i = 3;
        printTimer(i);

        var timer = new SimpleTimer(TimeSpan.FromSeconds(1), () =>
        {
            // With AutoReset the callback runs every second; i reaches -1 on the fourth tick, and
            // only then the caption is updated and the restart fires.
            if (!abortTimer && i-- <= 0)
            {
                printTimer(i);
                if (autoRestart.IsChecked && !abortTimer) Restart();
                // Disposing sets abortTimer and stops the timer, so the restart fires once at
                // most.
                cleanup.Dispose();
            }
        })
        { AutoReset = true };

        cleanup.AddDisposable(() =>
        {
            abortTimer = true;
        });
        cleanup.AddDisposable(timer.Stop);
        return cleanup;
    }

    private IDisposable setupButtons(
        IApplyMagnetLogPanel panel, IDeviceAccessTask task, 
        out Action restartUI, out Action abortUI)
    {
        panel.Abort.IsVisible = true;
        panel.Retry.IsVisible = true;
        panel.AutoRetry.IsVisible = false;
        panel.Abort.IsEnabled = true;
        panel.Retry.IsEnabled = false;
        restartUI = () =>
        {
            panel.Abort.IsEnabled = true;
            panel.Retry.IsEnabled = false;
            panel.Retry.Caption = "Retry";
        };
        abortUI = () =>
        {
            panel.AutoRetry.IsVisible = false;
            panel.Abort.IsVisible = false;
            panel.Retry.IsVisible = false;
        };
        // A task error disables Abort and enables Retry; the returned subscription is disposed
        // with the task's cleanup.
        return task.Exceptions.Subscribe(_ =>
        {
            panel.Abort.IsEnabled = false;
            panel.Retry.IsEnabled = true;
        });
    }

    private void LogEvent(LogItem log)
    {
        // The check runs before appending, so the log holds at most ClearThreshold + 1 entries;
        // with 500 the clear happens on entry 502.
        if (entryCount > ClearThreshold && CanClear)
        {
            LogField.Clear();
            entryCount = 0;
        }

        var time = ShowTimeStamp ? $"[{log.TimeStamp.FriendlyTime()}]\t" : "";
        // Only error entries get a trailing newline; plain messages are appended as given.
        var msg = log is ErrorLogItem ? $"Error:\t {log.Message}\n" : log.Message;
        LogField.Append($"{time}{msg}");
        entryCount++;
    }
}
