/*
 * Gives a settable telemetry configuration and an extension that copies system time and telemetry
 * from any ITelemetryConfig into it, then returns the same instance for chaining.
 */
using DallaDex.Classes;
using DallaDex.Communication;
using DallaDex.Processing;
using NorleRo.Classes;
using NorleRo.Extensions;

namespace DallaDex.Configuration;

public sealed class TelemetryConfiguration : ITelemetryConfig {
    public DeviceTime SystemTime { get; set; }

    public DeviceTelemetry Telemetry { get; set; }
}

public static class TelmetryConfigurationExtensions {
    public static TelemetryConfiguration Configurate<TConfig>(this TelemetryConfiguration self, ITelemetryConfig config) {
        self.SystemTime = config.SystemTime;
        self.Telemetry = config.Telemetry;
        return self;
    }
}
