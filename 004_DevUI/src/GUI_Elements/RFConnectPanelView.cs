using System;
using LanmeDex;
using DevUI.Controllers;
using DevUI.Formating;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Types;
using static NorleRo.Reactive.ChangeableExtensions;
using DevUI.UserControls;
using DevUI.WinForms;

namespace DevUI.GUI_Elements
{
    /// <summary>
    /// A RemoteStick has a PowerOn, PowerOff, Connection Sensor, that retriggers if 
    /// the stickes USB connection is lost. This Panel Manages the important 
    /// controls that the user needs to to this and reflect the state 
    /// of the Collar
    /// </summary>
    public class RFConnectPanelView : BaseView
    {
        private readonly IRFConnectPanel panel;
        private readonly ConnectRFController controller;

        private bool canceledByUser = false;
        private bool connecting = false;

        /// <summary>
        /// The panel Manages the controls of the RemoteStick, needed to connect a 
        /// specific RF Device
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="controller"></param>
        public RFConnectPanelView(IRFConnectPanel panel, ConnectRFController controller)
        {
            this.panel = panel;
            this.controller = controller;

            // The second argument of Subscribe also applies the current value at once, so the
            // controls match the stick state from the start.
            controller.CurrentControlDevice.Subscribe(maybeStick =>
            {
                if (maybeStick.HasValue)
                    adjustFunctionality(true, FormatedString.Set("Device").ResetFormat());
                else
                    adjustFunctionality(false, FormatedString.Set("No Remote Stick detected").Error());
            }, true)
            .DisposeWith(this);

            panel.DevicesBinding.Bind(controller.DeviceTypeBinding)
            .DisposeWith(this);

            panel.CollarIDBinding.Bind(controller.DeviceScopeBinding)
            .DisposeWith(this);

            controller.DeviceScopeBinding.Selected.Subscribe(binding =>
            {
                // Keeps the controller scope in line with the selected collar ID entry.
                controller.Scope = binding.Value;
                panel.ConnectAction.Caption = connectText();
            }, true)
            .DisposeWith(this);

            panel.ConnectAction.OnClickHandler = connectClick;
            // An attempt still running ends with the view.
            Disposables.Do(() => canceledByUser = true).DisposeWith(this);
        }

        private string connectText() => connecting ? "Cancel" : "Connect";

        private async void connectClick()
        {
            // A click while an attempt runs is the user's cancel: it ends that attempt instead of
            // starting another one beside it.
            if (connecting) { canceledByUser = true; return; }

            // Trigger a Connect Action
            var id = int.TryParse(panel.CollarIDBinding.Caption, out int collarID) ? collarID : 0;
            var type = controller.DeviceTypeBinding.Selected.Value.Value;

            // Each attempt resets the flag; the loop below only ends once a connect succeeds or
            // canceledByUser is set to true.
            canceledByUser = false;
            connecting = true;
            panel.ConnectAction.Caption = connectText();
            var connectResult = (Failable)false;
            while ((bool)connectResult == false && canceledByUser == false)
            {
                // The parsed ID is cast to uint, so a negative number wraps to a large value.
                connectResult = await controller.Connect(new DeviceIdentifier((uint)id, type, CommType.UHF));
                // A failed attempt waits a second before the next one, as the retry countdowns do.
                if ((bool)connectResult == false) await Task.Delay(1000);
            }
            connecting = false;
            panel.ConnectAction.Caption = connectText();
        }

        private void adjustFunctionality(bool canOperate, FormatedString labelCaption)
        {
            // Make the Final adjustments
            panel.CollarIDBinding.IsVisible = canOperate;
            panel.DevicesBinding.IsVisible = canOperate;
            panel.ConnectAction.IsEnabled = canOperate;
            panel.DeviceLabel.Caption = labelCaption;
        }
    }
}
