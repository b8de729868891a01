/*
 * Runs a device task on a panel with a progress bar, start, abort and info controls. StartUpdate
 * binds the stream to the progress bar, calls the start hook and hands control to a state machine.
 * When that completes, the panel is cleared and the finish hook runs.
 */
using DallaDex.Processing;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace DevUI.UserControls.WriteFirmware;

public class DeviceTaskBehaviour : Component
{
    protected readonly IDeviceTaskPanel panel;
    protected readonly ProgressBarBehaviour ProgressBar;

    protected Predicate UpdateEnabled { get; set; } = () => true;
    
    public DeviceTaskBehaviour(IDeviceTaskPanel panel)
    {
        this.panel = panel;
        ProgressBar = AddComponent(new ProgressBarBehaviour(panel.Progress));
        // Abort starts hidden.
        panel.Control.Abort.IsVisible = false;
    }

    protected virtual void OnProgressStart() {}
    protected virtual void OnProgressFinished() {}
    
    public virtual ICompletable StartUpdate(IDeviceStream update, string name = "")
    {
        ProgressBar.StartProgress(update, name);
        OnProgressStart();
        return new DeviceTaskStateMachine(panel.Control, update).OnCompleted(() =>
        {
            // Progress is zeroed and the info text is cleared before the finish hook, so a
            // subclass sees a clean panel.
            panel.Progress.SetProgress(0, 0);
            panel.Control.Info.Caption = "";
            OnProgressFinished();
        });
    }
}
