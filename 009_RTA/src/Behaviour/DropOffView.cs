/*
 * Builds the drop-off screen: device selection, settings display and the read button, all driven
 * by the selected-device stream and the transmitter list. Each selected device is passed to the
 * settings view, and the configuration page is shown only for a DRANOVEXDropOff. When no
 * transmitters are connected, the read and write controls are disabled or hidden.
 */
using DevUI.WinForms;
using DevUI.UserControls;
using RTA.Handles;
using RTA.Panels;
using System;
using System.Linq;
using System.Reactive.Linq;
using DallaDex.Configuration.Devices;
using NorleRo.Logging;

namespace RTA.Behaviour
{
    public class DropOffView : BaseView
    {
        public DropOffView(IDropOffPanel panel, DropOffViewHandle handle)
        {
            var selectDevice = new DropOffSelectionView(panel.Connect.DeviceSelect, handle, out var selectedDeviceBus);

            var configInfo = new DropOffSettingsView(panel.Settings, handle, out var displayConfig);

            // Kept in step with the stream so the read button acts on the latest selection.
            var selectedDevice = TransmitterDevice.Empty;

            selectedDeviceBus.Subscribe(device =>
            {
                selectedDevice = device;
                displayConfig(selectedDevice);
                // Any other device or an empty selection shows the no-config page instead.
                if (device.HasValue && device.Device is DRANOVEXDropOff)
                {
                    panel.ShowConfig.Config();
                }
                else
                    panel.ShowConfig.NoConfig();
            });

            panel.Connect.Button.OnClick(() =>
            {
                if (!selectedDevice.HasValue) return;
                handle.ReadConfiguration(selectedDevice.Device, selectedDevice.Transmitter);
            });

            // Any non-empty transmitter list enables reading and shows the write controls; an
            // empty one hides them.
            var enableButtons = handle.TransmitterBus.Binding.Sign((this, "Enable Write Buttons")).Subscribe(transmitters =>
            {
                var hasSlots = transmitters.Any();
                panel.Connect.Button.IsEnabled = hasSlots;
                panel.Settings.Config.FireSettings.WriteButton.IsVisible = hasSlots;
                panel.Settings.Config.FireSettings.WriteInfo.IsVisible = hasSlots;
                panel.Connect.DeviceSelect.SetVisibility(hasSlots);
                // Forces the no-config page so settings from a transmitter that has gone are not
                // left showing.
                if (!hasSlots)
                    panel.ShowConfig.NoConfig();
            });
        }
    }
}
