/*
 * Builds three header lines for a readout file: file name with device name and ID, a date label,
 * and the current UTC time, or empty text when formatting yields null.
 */
using NorleRo.Formating;
using NorleRo.Types;

namespace DallaDex.Classes
{
    public sealed class ConfigFileHeader
    {
        public static string[] Header(string fileName, IDeviceIdentifier id)
        => [$"{fileName} of {id.FriendlyName(true)} no. {id.DeviceID}",
                        "Date of Readout:",
                        System.DateTime.UtcNow.FriendlyDateAndTime(true) ?? "",
            ];
      
    }
}
