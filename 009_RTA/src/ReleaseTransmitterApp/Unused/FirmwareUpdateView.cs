/*
 * Wires a firmware update panel to a transmitter. Choosing a file, either through the dialog
 * button or through OnPathSelected, validates the path and shows the result. The Update button is
 * enabled only when the device is in bootloader mode and the last path passed validation. That
 * state lives in a tuple captured by the constructor's lambdas, and the Update click reads it
 * later.
 */
namespace ReleaseTransmitterApp.Unused
{
    using System;
    using DevUI;
    using DevUI.Controls;
    using DevUI.Forms;
    using DevUI.GUI_Elements;
    using DevUI.UserControls;
    using LanmeDex;
    using NorleRo.Types;
    using NorleRo.Formating;
    using NorleRo.Classes;
    using NorleRo.Formatters;
    using NorleRo.Structures;
    using NorleRo;

    public class FirmwareUpdateView : BaseView
    {
        /// <summary>
        /// Bundles the target transmitter with the path validator; the default validator returns a
        /// fixed "Not Valid" result for any path.
        /// </summary>
        public record _handle(ReleaseTransmitter Transmitter)
        {
            public Validation<string> ValidatePath { get; init; } = (path) => "Not Valid";
        }

        public void OnPathSelected(string path) => onPathSelected(path);

        private Action<string> onPathSelected = (path) => { };

        public FirmwareUpdateView(IFirmwareUpdatePanel panel, _handle handle)
        {
            var isBootloader = handle.Transmitter.IsBootloader;
            (bool validFirmware, string path) validFirmware = (false, "");
            var updateDevice = handle.Transmitter;

            // Rerun after every selection, so a failing path disables Update again even if an
            // earlier path passed.
            Action maybeEnableUpdate = () => { panel.OnSettings.Update.IsEnabled = isBootloader && validFirmware.validFirmware; };

            onPathSelected = (path) =>
            {
                var validation = handle.ValidatePath(path);

                validFirmware = (validation.Success, path);

                // The second caption line shows the ready message on success; otherwise it shows
                // the validation message, or an empty line when that message is null.
                panel.OnSettings.FWInfo.Caption = MultiLineText.Create(new string[] { Friendly.Path(path), validation ? "Firmware Ok. Ready for update" : validation.Message ?? "" });

                maybeEnableUpdate();
            };

            panel.OnSettings.Firmware.OnClickHandler = () =>
            {
                var filePath = DialogForms.OpenFileDialogBinV2("Select Firmware file");
                onPathSelected(filePath);
            };

            if (isBootloader)
                panel.OnSettings.UpdateInfo.Caption = MultiLineText.Create(new string[]
                {
                    "Transmitter must be rebooted",
                    "Please restart device and select [F10]",
                });

            panel.OnSettings.Update.OnClickHandler = () => onUpdate(validFirmware.path, updateDevice);
        }

        private void onUpdate(string FirmwarePath, ReleaseTransmitter updateDevice)
        {
        }

    }
}
