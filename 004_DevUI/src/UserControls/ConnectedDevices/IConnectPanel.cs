/*
 * Groups a comm-type selector with one sub-panel each for RF, USB and BLE, plus a method that
 * switches to a given CommType.
 */
using DevUI.GUI_Elements;
using DevUI.GUI_Elements.ConnectivityPanels;
using DevUI.WinForms;
using NorleRo.Types;

namespace DevUI.UserControls.ConnectedDevices
{
    public interface IConnectPanel
    {
        IComboBox CommTypeSelect { get; }
        IRFConnectPanel RF { get; }
        IUSBConnectPanel USB { get; }
        IBLEConnectPanel BLE { get; }
        void SelectCommType(CommType type);
    }
}
