/*
 * Pairs a device with its telemetry and takes its ID from the device.
 */
using NorleRo.Types;
using NorleRo.Interfaces;

using LanmeDex;

namespace DallaDex.Communication
{
    public record TelemetryDevice(DRANOVEXDevice Device, DeviceTelemetry Telemetry) : IHasID
    {
        public int ID => Device.ID;
    }

}
