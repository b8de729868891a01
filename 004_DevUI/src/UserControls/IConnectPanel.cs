/*
 * Base connect panel contract with a device label and a combo box of devices.
 */
using DevUI.GUI_Elements.ConnectivityPanels;
using DevUI.WinForms;

namespace DevUI.UserControls
{
    public interface IConnectPanel
    {
        public ILabel DeviceLabel { get; }
        public IComboBox DevicesBinding { get; }
    }
}
