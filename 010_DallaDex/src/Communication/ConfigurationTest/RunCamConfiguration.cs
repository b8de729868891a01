/*
 * Groups a device's time, data and telemetry configuration as three get-only properties typed by
 * their interfaces.
 */
using DallaDex.Communication.Data;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.FileIO;
using LanmeDex;
using LanmeDex.DevCommands;

namespace DallaDex.Communication.ConfigurationTest
{
    public class RunCamConfiguration
    {
        public IDeviceTimeConfiguration TimeConfig { get; }
        public IDataConfiguration DataConfig { get; }
        public ITelemetryConfiguration TelemetryConfig { get; }
    }
}
