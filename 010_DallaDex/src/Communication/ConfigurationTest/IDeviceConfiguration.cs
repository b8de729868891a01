/*
 * Declares two small contracts. ITelemetryConfiguration exposes device telemetry, and
 * IDeviceTimeConfiguration extends the LanmeDex device configuration with a device time.
 */
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Processing;
using LanmeDex;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;
using NorleRo.CleanUp;

namespace DallaDex.Communication.ConfigurationTest
{
    public interface ITelemetryConfiguration
    {
        public DeviceTelemetry Telemetry { get; }
    }

    public interface IDeviceTimeConfiguration : LanmeDex.IDeviceConfiguration
    {
        public Configuration.Devices.DeviceTime DeviceTime { get; }
    }
}
