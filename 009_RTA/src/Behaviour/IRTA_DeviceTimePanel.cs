/*
 * Groups the labels and the set button of a device time panel.
 */
namespace RTA.Behaviour
{
    public record IRTA_DeviceTimePanel(DevUI.WinForms.ILabel Title, DevUI.WinForms.ILabel DeviceTime, DevUI.WinForms.IButton Set);
}
