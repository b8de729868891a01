using HandheldUpdateApp.Classes;
using IxdaVel;
using LanmeDex;
using TerminalDevice = HandheldUpdateApp.Classes.TerminalDevice;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Types;

namespace HandheldUpdateApp.Domain
{
    /// <summary>
    /// Class containing methods that validates the firmware file
    /// </summary>
    internal class TransmitterFirmwareValidation
    {
        /// <summary>
        /// Validates the firmwarefile at the given path.
        /// Return Validation object containing either the firmware, or an error message
        /// </summary>
        public Validation<Firmware> ValidateFile(TerminalDevice device, FilePath path, out string fwInfo)
        {
            fwInfo = "";
            // The whole file is read into memory before validation.
            var file = path.ReadBytes();

            Validation<Firmware> validate = Firmware.ValidateFirmware(device, file);
            // The detailed error in er is discarded; the caller only gets a message naming the
            // device.
            if (validate.Failed(out string er))
                return $"Firmware not suited for {device}";

            // Example: the firmware class and version footer bytes give a class name, to which the
            // decoded version is added.
            fwInfo = $"{className(validate.Value.Footer.FirmwareClass, validate.Value.Footer.FirmwareVersion)} {VersionNumber.Deserialize(validate.Value.Footer.Version)}";

            // The date is optional. When it cannot be decoded, the info string has no date.
            var firmwareDate = LanmeDex.Types.Date.Deserialize(validate.Value.Footer.Date, true);
            if (firmwareDate != null)//Add the firmware date to the firmware information if the date was available.
                fwInfo += $" ({firmwareDate})";

            return validate;
        }

        /// <summary>
        /// Returns the appropriate classname with the given firmwareclass bytes
        /// </summary>
        private string className(byte fwClass, byte fwVersion)
        {
            // Class byte in the high byte, version byte in the low byte; for example class 0x01
            // with version 0x02 gives 0x0102. Unknown combinations give the generic "Firmware"
            // label.
            return (FirmwareClass)(fwClass << 8 | fwVersion) switch
            {
                FirmwareClass.HandheldTerminalV6 => "HHT V6 Firmware",
                FirmwareClass.HandheldTerminalV7 => "HHT V7 Firmware",
                FirmwareClass.ReleaseTransmitterV6 => "RT V6 Firmware",
                FirmwareClass.ReleaseTransmitterV7 => "RT V7 Firmware",
                _ => "Firmware",
            };
        }
    }
}
