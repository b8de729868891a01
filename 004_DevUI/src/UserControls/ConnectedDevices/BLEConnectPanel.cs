/*
 * Wires a Bluetooth device picker to a ConnectBluetoothController. The user control exposes its
 * label, combo box and button through interfaces, and the view binds those to the controller's
 * device list. Whenever the controller's current control device changes, the view shows or hides
 * the picker and enables or disables Connect, with an error caption when no stick is present.
 * Subscriptions end with the view through DisposeWith.
 */
using DevUI.Controllers;
using DevUI.Formating;
using DevUI.GUI_Elements.ConnectivityPanels;
using DevUI.WinForms;
using System.Windows.Forms;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;
using LanmeDex;

namespace DevUI.UserControls.ConnectedDevices
{
    public partial class BLEConnectPanel : UserControl, IBLEConnectPanel, IUSBConnectPanel
    {
        public BLEConnectPanel()
        {
            // The wrapper properties are get-only and are set only after InitializeComponent,
            // because they wrap the controls it creates.
            InitializeComponent();
            ConnectAction = btn_Connect.AsInterface();
            DeviceLabel = lab_Device.AsInterface();
            DevicesBinding = cb_Devices.AsInterfaceOld();
        }
    }

    public class BLEConnectPanelView : BaseView
    {
        private readonly IBLEConnectPanel panel;

        public BLEConnectPanelView(IBLEConnectPanel panel, ConnectBluetoothController controller)
        {
            this.panel = panel;
            controller.CurrentControlDevice.Subscribe(maybeStick =>
            {
                if (maybeStick.HasValue) adjustFunctionality(true, FormatedString.Set("Device").ResetFormat());
                else adjustFunctionality(false, FormatedString.Set("No Bluetooth Stick detected").Error());
            }).DisposeWith(this);
            panel.DevicesBinding.Bind(controller.DeviceScopeBinding).DisposeWith(this);
            controller.DeviceScopeBinding.Selected.Subscribe(binding =>
            {
            }).DisposeWith(this);


            // Selected.Value is read at click time, so the connection uses whichever entry is
            // selected when the button is pressed.
            panel.ConnectAction.OnClickHandler = () =>
            {
                IEntry<IDeviceIdentifier> entry = controller.DeviceScopeBinding.Selected.Value;
                controller.Connect(entry.Value);
            };
        }

        /// <summary>
        /// The picker's visibility, the button's enabled state and the label caption are always set
        /// together here, so they stay in step for both the stick and no-stick cases.
        /// </summary>
        private void adjustFunctionality(bool canOperate, FormatedString labelCaption)
        {
            panel.DevicesBinding.IsVisible = canOperate;
            panel.ConnectAction.IsEnabled = canOperate;
            panel.DeviceLabel.Caption = labelCaption;
        }
    }
}
