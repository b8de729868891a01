/*
 * Builds the handheld terminal panel in code: a label, a terminal combo box, a device-list button
 * and a collar combo box in one row. Each control is handed out through a DevUI interface, so
 * callers bind to ILabel, IComboBox and IButton rather than to the WinForms controls.
 */
using DevUI.UserControls;
using DevUI.WinForms;

namespace DevUI.GUI_Elements.ConnectivityPanels
{
    /// <summary>
    /// Handheld terminal connect panel: the terminal choice, a button that lists the terminals,
    /// and the choice of the collars connected to the terminal.
    /// </summary>
    public class HTTConectPanel : UserControl, ITerminalConnectPanel
    {
        private readonly Label lab_Device = new() { AutoSize = true, Text = "Terminal", Location = new Point(3, 4) };
        /// <summary>
        /// The row runs left to right: label at 3, terminal box from 73 to 333, button from 340 to
        /// 460, collar box from 470 to 730, inside a panel 883 wide.
        /// </summary>
        private readonly ComboBox cb_Devices = new() { FormattingEnabled = true, Location = new Point(73, 1), Width = 260 };
        private readonly Button btn_DeviceList = new() { Text = "Devices", Location = new Point(340, 0), Size = new Size(120, 34), UseVisualStyleBackColor = true };
        private readonly ComboBox cb_Collars = new() { FormattingEnabled = true, Location = new Point(470, 1), Width = 260 };

        public HTTConectPanel()
        {
            Controls.AddRange([cb_Collars, btn_DeviceList, cb_Devices, lab_Device]);
            Size = new Size(883, 35);
            DeviceLabel = lab_Device.AsInterface();
            DevicesBinding = cb_Devices.AsInterfaceOld();
            DeviceList = btn_DeviceList.AsInterface();
            CollarBinding = cb_Collars.AsInterfaceOld();
        }

        public ILabel DeviceLabel { get; }
        public IComboBox DevicesBinding { get; }
        public IButton DeviceList { get; }
        public IComboBox CollarBinding { get; }
    }
}
