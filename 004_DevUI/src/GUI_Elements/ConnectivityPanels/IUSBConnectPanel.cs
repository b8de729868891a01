/*
 * Exposes a device label and a combo box named DevicesBinding.
 */
using DevUI.WinForms;

namespace DevUI.GUI_Elements.ConnectivityPanels
{
    public interface IUSBConnectPanel
    {
        public ILabel DeviceLabel { get; }
        public IComboBox DevicesBinding { get; }
    }

}
