/*
 * Builds the radio connect panel in code: a device label, a device combo box, a collar ID combo
 * box and a connect button in one row. Each control is exposed only through a DevUI interface, so
 * a view binds to these and never to the WinForms controls.
 */
using DevUI.WinForms;

namespace DevUI.GUI_Elements.ConnectivityPanels
{
    /// <summary>
    /// Radio tab of the connect panel: the device (stick) choice, the collar ID choice and a
    /// connect button.
    /// </summary>
    public class RFConnectPanel : UserControl, IRFConnectPanel
    {
        private readonly Label lab_Device = new() { AutoSize = true, Text = "Device", Location = new Point(3, 4) };
        private readonly ComboBox cb_Devices = new() { FormattingEnabled = true, Location = new Point(73, 1), Width = 260 };
        private readonly ComboBox cb_CollarID = new() { FormattingEnabled = true, Location = new Point(340, 1), Width = 260 };
        /// <summary>
        /// The button spans from 610 to 882, which fills the row to the panel's 883 width; the
        /// combo boxes sit at 73 to 333 and 340 to 600.
        /// </summary>
        private readonly Button btn_Connect = new() { Text = "Connect", Location = new Point(610, 0), Size = new Size(272, 34), UseVisualStyleBackColor = true };

        public RFConnectPanel()
        {
            Controls.AddRange([btn_Connect, cb_CollarID, cb_Devices, lab_Device]);
            Size = new Size(883, 34);
            DeviceLabel = lab_Device.AsInterface();
            DevicesBinding = cb_Devices.AsInterfaceOld();
            CollarIDBinding = cb_CollarID.AsInterfaceOld();
            ConnectAction = btn_Connect.AsInterface();
        }

        public ILabel DeviceLabel { get; }
        public IComboBox DevicesBinding { get; }
        public IButton ConnectAction { get; }
        public IComboBox CollarIDBinding { get; }
    }
}
