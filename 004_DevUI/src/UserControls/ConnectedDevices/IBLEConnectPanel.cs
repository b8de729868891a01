/*
 * Keeps the USB panel's device label and device combo box and adds a connect button.
 */
using DevUI.GUI_Elements.ConnectivityPanels;
using DevUI.WinForms;
using LanmeDex;
using NorleRo.Types;

namespace DevUI.UserControls.ConnectedDevices
{
    public interface IBLEConnectPanel : IUSBConnectPanel
    {
        IButton ConnectAction { get; }
    }
}
