/*
 * Shows the progress-bar message panel with an empty message and lets ShowTask on its processing
 * part follow the given task.
 */
using IDeviceAccessTask = DallaDex.Processing.IDeviceAccessTask;
using DallaDex.Communication;
using DallaDex.Processing;
using NorleRo.CleanUp;

namespace DevUI.UserControls;

public class ApplyMagnetMessageView : BaseView
{
    public ApplyMagnetMessageView(IProgressBarMessagePanel panel, IDeviceAccessTask task)
    {

        Action clear = () =>
        {
            panel.Message.Caption = "";
            panel.Processing.ResetColor();
            panel.IsVisible(false);
        };
        panel.IsVisible(true);
        panel.Message.Caption = "";

        panel.Processing.ShowTask(task);

    }
}
