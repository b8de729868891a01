/*
 * Opens firmware files cheaply. LazyFirmware reads just the first 128 bytes and keeps a header
 * only when HasFirmwareHeader finds one and valid accepts it, leaving Header empty otherwise. The
 * full file is read later by AsFirmware. The LazyFirmware overload of AsFirmware builds a Firmware
 * without checks, while the FilePath overload runs the file through a shared
 * FirmwareValidationParser and returns the validation result.
 */
using System.Linq.Expressions;
using LanmeDex.Serialization;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Generics;

namespace LanmeDex.FirmwareFiles
{

    public class LazyFirmware
    {
        public IOptional<FirmwareHeader> Header { get; } = Optional<FirmwareHeader>.Empty;

        public FilePath Location { get; }
        public bool IsValid { get; }
        public LazyFirmware(FilePath path)
        {
            Location = path;
            // Reads the 128 header bytes from the start of the file.
            ByteArray fullHeader = path.ReadBytes(128);
            if (FirmwareHeader.HasFirmwareHeader(fullHeader, out var firmwareHeader, out var payload))
            {
                if (valid(firmwareHeader))
                    Header = Optional.Set(firmwareHeader);
            }


        }

        static bool valid(FirmwareHeader firmwareHeader)
        {
            return true;
        }
    }

    public static class FirmwareExtensions
    {
        static FirmwareBinaries.FirmwareValidationParser fwValidation = new();
        public static string FriendlyHeader(this Firmware self)
        {
            // Reports only whether a header exists, as fixed text, and not its contents.
            if (self.Header.HasValue)
                return "There is some header";
            return "No File Header detected";
        }
        public static Firmware AsFirmware(this LazyFirmware self)
        {
            ByteArray bytes = self.Location.ReadBytes();
            return new Firmware(bytes);
        }

        public static ValidationResult<Firmware> AsFirmware(this NorleRo.FileSystem.FilePath file) => fwValidation.Validate(file.Path);
    }
}
