/*
 * Shows a processing panel while any device access task from the given control is running, and
 * colours it by each task's connection state. Connecting shows a marquee, accessing shows
 * ConnectedColor, and disconnects with errors or without proxy show a timed error colour. The
 * panel appears with the first task in runningTasks. It hides with its colour reset once the list
 * empties, after ErrorDelay if the last task failed. Stopping the marquee is registered for
 * disposal.
 */
using IDeviceAccessTask = DallaDex.Processing.IDeviceAccessTask;
using System.Reactive.Linq;
using DallaDex.Communication;
using DallaDex.Processing;
using NorleRo.CleanUp;
using NorleRo.Helpers;
using NorleRo.Interfaces;
using NorleRo.Threading;
using static DevUI.UserControls.IProgressBarMessagePanel;
using static DallaDex.Communication.DeviceAccessTaskInterpretion;

namespace DevUI.UserControls;

using System.Drawing;
using GUI_Elements;
using NorleRo.Linq;

public class ProcessingPanelView : BaseView
{
    public Color ConnectedColor { get; init; } = Color.Green;
    public Color ErrorColor { get; init; } = Color.OrangeRed;
    public TimeSpan ErrorDelay { get; init; } = TimeSpan.FromSeconds(2);
    public Color RemoteStickErrorColor { get; init; } = Color.Blue;

    /// <summary>
    /// Tasks started and not yet completed; whether this list is empty decides when the panel is
    /// shown and hidden.
    /// </summary>
    private List<IDeviceAccessTask> runningTasks = [];

    public ProcessingPanelView(IProcessingPanel panel, IDeviceAccessControl tasks)
    {
        panel.IsVisible(false);
        tasks.StartedTasks.Subscribe(t => trackTask(panel, t)).DisposeWith(this);
        this.AddDisposable(panel.BarProgress.StopMarquee);
    }

    private void trackTask(IProcessingPanel panel, IDeviceAccessTask task)
    {
        bool firstOne = runningTasks.Empty();
        runningTasks.Add(task);
        if (firstOne)
        {
            panel.IsVisible(true);
        }

        // One interpreter and subscription per task, both disposed when that task completes. The
        // interpreter is written for DallaDex.Communication's task, which every device access
        // task of DallaDex implements.
        var interpreter = new DallaDex.Communication.DeviceAccessTaskInterpretion((DallaDex.Communication.IDeviceAccessTask)task);
        var stateListener = interpreter.ConnectState.Subscribe(state =>
        {
            if (state == State.Connecting)
            {
                panel.BarProgress.StartMaquee();
                panel.ResetColor();
            }
            else
            {
                panel.BarProgress.StopMarquee();
                // Accessing keeps its colour; error colours reset after ErrorDelay; other states
                // leave the colour as it is.
                Action action = state switch
                {
                    State.Accessing   => () => panel.SetColor(ConnectedColor),
                    State.DisconnetedWithErrors => () => colorTimer(panel, ErrorColor),
                    State.DisconnectedNoProxy => () => colorTimer(panel, RemoteStickErrorColor),
                    _                 => () => { }
                };
                action();
            }
        });


        // A failed task waits ErrorDelay before the empty check, so its error colour stays
        // visible; a task started meanwhile keeps the panel shown.
        task.OnCompleted(async () =>
        {
            interpreter.Dispose();
            stateListener.Dispose();
            runningTasks.Remove(task);
            if (!task.Success)
                await Timers.WaitAsync(ErrorDelay);
            if (runningTasks.Empty())
            {
                panel.IsVisible(false);
                panel.ResetColor();
            }
        });
    }

    /// <summary>
    /// Sets the colour now and resets it after ErrorDelay, even if another state set a colour in
    /// between.
    /// </summary>
    private void colorTimer(IProcessingPanel panel, Color color)
    {
        panel.SetColor(color);
        Timers.Run(ErrorDelay, panel.ResetColor);
    }
}
