/*
 * Connect panel that adds a device list button and a collar combo box.
 */
using DevUI.WinForms;

namespace DevUI.UserControls
{
    public interface ITerminalConnectPanel : IConnectPanel
    {
        public IButton DeviceList { get; }
        public IComboBox CollarBinding { get; }
    }
}
