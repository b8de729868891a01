using System;
using DevUI.WinForms;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.UserControls.ConnectedDevices
{
    internal partial class ConnectPanelView : BaseView
    {
        /// <summary>
        /// Passes a handler that does nothing when the comm type changes.
        /// </summary>
        public ConnectPanelView(IConnectPanel panel) : this(panel, CommSelected => { })
        {
        }

        /// <summary>
        /// The selector offers the panel's three connections; a choice shows its tab and is handed
        /// to the given handler. USB is selected first.
        /// </summary>
        public ConnectPanelView(IConnectPanel panel, Action<CommType> CommSelected)
        {
            panel.CommTypeSelect.Bind(out var selected, (CommType.USB, "USB"), (CommType.UHF, "RF"), (CommType.BLE, "BLE"))
                .DisposeWith(this);
            selected.Subscribe(type =>
            {
                panel.SelectCommType(type);
                CommSelected(type);
            }).DisposeWith(this);
        }
    }
}
