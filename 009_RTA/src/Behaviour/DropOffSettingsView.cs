/*
 * Binds the drop-off settings panel to whichever device the caller passes through the
 * displayConfig action, and that action is the only thing that fills the panel. The constructor
 * wires four parts: the fire-settings editor, the parameter tree, a device clock with its set-time
 * button, and the info file view. It keeps the chosen device in selectedDevice, which the write
 * and set-time buttons read when clicked. A write is sent only after validateUserSettings accepts
 * the edited settings, and displayInfoFile rebuilds the info text from the device's telemetry and
 * user settings.
 */
using DevUI.UserControls;
using DevUI.WinForms;
using RTA.Handles;
using RTA.Panels;
using static RTA.Panels.SharedPanels;
using System;
using DallaDex.Configuration.Devices;
using LanmeDex;
using LanmeDex.Parameters;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Formating;
using NorleRo.Formatters;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Logging;

namespace RTA.Behaviour
{
    public partial class DropOffSettingsView : BaseView
    {
        private TransmitterDevice selectedDevice = TransmitterDevice.Empty;
        private readonly DropOffViewHandle handle;
        private LanmeDex.Types.ParameterTreeQuery query;

        /// <summary>
        /// When checking Telemetry Parameters for Mission, we filter for Magnet Mode and Magnet Time, because, they can be used, 
        /// but should not represent a mismatch if they have different values.
        /// We Filter with ignored Parameter, for comparison and also for display in info field.
        /// </summary>
        public NorleRo.Interfaces.Selection IgnoredTelemetryParameter { get; set; } = null!;
        /// <summary>
        /// Expression-bodied, so each access builds a new selection of the three drop-off
        /// parameters.
        /// </summary>
        private static NorleRo.Interfaces.Selection allowedDropOffValues => new ParameterSelection()
        {
            ParameterDefinitions.DROP_OFF._03_mode,
            ParameterDefinitions.DROP_OFF._04_AbsTime,
            ParameterDefinitions.DROP_OFF._05_RelTime,
        };

        /// <summary>
        /// Shows the configuration of the drop-off handed to displayConfig: its parameters, device
        /// time, fire settings and info file. The write button validates the fire settings first
        /// and writes them only when they are valid.
        /// </summary>
        public DropOffSettingsView(IDropOffSettingsPanel panel, DropOffViewHandle handle, out Action<TransmitterDevice> displayConfig)
        {
            this.handle = handle;
            var fireSettings = new DropOffFireSettingsView(panel.Config.FireSettings, out var settings);
            var tree = new StylizedParameterTree(panel.Config.ConfigTree, out var displayParameterList);
            var timeSubscription = deviceTime(panel.Config.Time, out var setDeviceTime);
            // The getter reads selectedDevice when the info view calls it, so it always sees the
            // latest device rather than the empty one present at construction.
            new RTA.Panels.InfoFileView(panel.Info, () => selectedDevice.Device);

            var writeSubscription = panel.Config.FireSettings.WriteButton.OnClick(() =>
            {
                if (!selectedDevice.HasValue)
                    return;
                // The caption is set on both outcomes: a valid relative or absolute setting still
                // shows its rule text, and other modes clear the caption with an empty string.
                var (valid, message) = validateUserSettings(settings.Value);
                panel.Config.FireSettings.WriteInfo.Caption = message;
                if (valid)
                    handle.WriteFireConfiguration(selectedDevice.Device, selectedDevice.Transmitter, settings.Value);
            });

            displayConfig = device =>
            {
                // Stored before the type checks, so the buttons act on any device with a value,
                // even one whose configuration is not shown.
                selectedDevice = device;
                // Only a DRANOVEXDropOff with telemetry fills the panel; otherwise the previous
                // display stays as it was.
                if (!device.HasValue || device.Device is not DRANOVEXDropOff dropOff || !dropOff.Telemetry.HasValue)
                    return;
                displayParameterList(dropOff.Telemetry.Value);
                setDeviceTime(dropOff.SystemTime.Value);
                settings.Value = dropOff.UserSettings;
                displayInfoFile(panel.Info.InfoText, dropOff.Telemetry.Value, dropOff, device.Transmitter);
            };

            Disposables.Collect(fireSettings, tree, timeSubscription, writeSubscription);
        }

        /// <summary>
        /// Validation before Drop Off writen to transmitter. At the moment only Relative and Absolute Mode Need Validation.
        /// </summary>
        private (bool valid, string message) validateUserSettings(DropOffUserSettings settings)
        {
            switch (settings.Mode)
            {
                case DropOffUserSettings.mode.Relative:
                    if (!settings.RelativeTime.HasValue) return (false, "Relative Time not set.");
                    // The test is strictly greater, so a relative time of exactly 24 hours is
                    // rejected and 24 hours 1 minute passes.
                    return (settings.RelativeTime.Value.TotalHours > 24, "Relative Time can not be less than 24 Hours.");
                case DropOffUserSettings.mode.Absolute:
                    if (!settings.AbsoluteTime.HasValue) return (false, "Absolute Time not set.");
                    // Compared with UTC now plus six days: one minute past that instant passes,
                    // exactly six days ahead fails.
                    return (settings.AbsoluteTime.Value > DateTime.UtcNow.AddDays(6), "Absolute Time must be at least in 6 days or more.");
                default: return (true, "");
            }
        }

        private IDisposable deviceTime(TimePanel timePanel, out Action<DeviceTime> setDeviceTime)
        {
            ILabel timeLabel = timePanel.Time;

            // Starts as a no-op disposable so the first time update can dispose it without a null
            // check.
            var currentTimer = Disposables.DoNothing;

            var _setDeviceTime = new Action<DeviceTime>(time =>
            {
                // Casting to object makes this a plain reference test, bypassing any == operator
                // DeviceTime may declare.
                if ((object)time == null)
                    return;
                // Stops the previous clock first so only one timer writes the label; without this,
                // old ticks would keep overwriting the new time.
                currentTimer.Dispose();
                currentTimer = time.AsClock(tick => timeLabel.Caption = (tick.ToString("dd.MM.yyyy, HH:mm:ss") ?? ""));
            });
            setDeviceTime = _setDeviceTime;

            // The lines are built inside a getter, so the PC's local and UTC times are read each
            // time it is evaluated, not once here.
            timePanel.Set.SetTooltip(new Getter<string>(() => MultiLineText.Create(new string[]
            {
                "Current PC Time",
                "",
                "Local " + DateTime.Now.ToString("dd.MM.yy, HH:mm:ss"),
                "UTC   " + DateTime.UtcNow.ToString("dd.MM.yy, HH:mm:ss"),
            })));

            return timePanel.Set.OnClick(() =>
            {
                if (!selectedDevice.HasValue)
                    return;
                // After the handle reports success, the label restarts from the PC's current UTC
                // time; the device is not read back for its time.
                handle.SetDeviceTime(selectedDevice.Device, selectedDevice.Transmitter).OnSuccess(() => _setDeviceTime(DateTime.UtcNow));
            });
        }

        /// <summary>
        /// Display Info File.
        /// </summary>
        private void displayInfoFile(ITextField infoField, LanmeDex.Data.ParameterList config, DallaDex.Configuration.Devices.DRANOVEXDropOff dropOff, ReleaseTransmitter transmitter)
        {
            infoField.Clear();

            // Absolute mode shows the release time in UTC, relative mode the delay after the
            // magnet is applied, and any other mode adds an empty line.
            var fireSettings = new Getter<string>(() =>
            {
                return dropOff.UserSettings.Mode switch
                {
                    DropOffUserSettings.mode.Absolute => new MultiLineText("Time Mode :\t'Absolute'", "Release Time:\t" + (dropOff.UserSettings.AbsoluteTime.FriendlyDateTillSeconds() + " (UTC)")),
                    DropOffUserSettings.mode.Relative => new MultiLineText("Time Mode :\t'Relative'", "Release Time:\t" + (dropOff.UserSettings.RelativeTime.Friendly24String()), "(after Magnet has been applied)"),
                    _ => "",
                };
            });

            var infoFileText = new Getter<string>(() =>
            {
                var infoText = $"Configuration of Drop Off {dropOff.DeviceID}";
                var readoutText = "Date of Readout: " + (DateTime.UtcNow.FriendlyDateAndTime());

                // The header lines and a 30-dash rule come first, then the fire settings, then the
                // formatted parameter list, joined by newlines.
                return MultiLineText.Create(new[] {
                   infoText, readoutText ,new string('-', 30) })
                + '\n' +  fireSettings() + '\n' +
                config.FormatParameterList(true);
            });
            infoField.Clear();
            infoField.Caption = infoFileText();
        }
    }
}
