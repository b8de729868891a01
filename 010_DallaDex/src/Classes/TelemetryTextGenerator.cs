/*
 * Base for telemetry text generators; every instance shares one static printer, and the device
 * name defaults to the device type's friendly name.
 */
using LanmeDex.Classes;
using NorleRo.Formating;
using NorleRo.Types;

namespace DallaDex.Classes
{
    public abstract class TelemetryTextGenerator : ITextGenerator<Communication.DeviceTelemetry>
    {
        public Func<IDeviceIdentifier,string> DeviceName { get; set; } 
            = (name) => name.DeviceType.FriendlyName();

        protected static TelemetryFilePrinter printer = new TelemetryFilePrinter();

        public abstract string GenerateText(Communication.DeviceTelemetry input);

      
    }
}
