using DevUI.WinForms;

namespace DevUI.GUI_Elements.ConnectivityPanels
{
    /// <summary>
    /// USB tab of the connect panel: a device label and the choice of the attached devices.
    /// </summary>
    public class USBConnectPanel : UserControl, IUSBConnectPanel
    {
        private readonly Label lab_Device = new() { AutoSize = true, Text = "Device", Location = new Point(3, 4) };
        private readonly ComboBox cb_Devices = new() { FormattingEnabled = true, Location = new Point(73, 1), Width = 553 };

        public USBConnectPanel()
        {
            Controls.Add(cb_Devices);
            Controls.Add(lab_Device);
            Size = new Size(883, 35);
            DeviceLabel = lab_Device.AsInterface();
            DevicesBinding = cb_Devices.AsInterfaceOld();
        }

        public ILabel DeviceLabel { get; }
        public IComboBox DevicesBinding { get; }
    }
}
