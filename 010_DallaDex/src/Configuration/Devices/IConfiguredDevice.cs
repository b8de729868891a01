/*
 * Exposes a device's system time and telemetry parameters, each as an Optional because either may
 * be absent.
 */
using LanmeDex;
using LanmeDex.Data;
using NorleRo.Generics;

namespace DallaDex.Configuration.Devices
{
    public interface IConfiguredDevice
    {
        public Optional<DeviceTime> SystemTime { get; }
        public Optional<ParameterList> Telemetry { get; }
    }
}
