/*
 * Device task panel made of a progress panel and a task control.
 */
namespace DevUI.UserControls.WriteFirmware;

public interface IDeviceTaskPanel
{
    IProgressBarPanel Progress { get; }
    ITaskControl Control { get; }
}
