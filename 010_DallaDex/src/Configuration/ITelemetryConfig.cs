/*
 * Reads a device's telemetry through a traced parameter request and packs it into a
 * TelemetryConfig, together with a system time taken from its factory parameters. The interface
 * holds the static Builder and the time lookup, and TelemetryConfig is the settable implementation
 * the builder returns.
 */
using LanmeDex.Parameters;
using LanmeDex.Types;

namespace DallaDex.Configuration;


using NorleRo.Interfaces;
using LanmeDex.Data;
using DallaDex.Communication;
using DallaDex.Processing;
using NorleRo.Classes;
using NorleRo.Extensions;
using DallaDex.Classes;
using System;


public sealed class TelemetryConfig : ITelemetryConfig {
    /// <summary>
    /// Holds default(DateTime) until the builder assigns the value read from the device.
    /// </summary>
    public DeviceTime SystemTime { get; set; } = new DeviceTime(default(DateTime));

    public DeviceTelemetry Telemetry { get; set; } = DeviceTelemetry.Empty;
}

public interface ITelemetryConfig {
    /// <summary>
    /// A single reader shared by every invocation of Builder.
    /// </summary>
    private static ParameterReadAccess parameter = new ParameterReadAccess();

    DeviceTime SystemTime { get; }

    DeviceTelemetry Telemetry { get; }

    /// <summary>
    /// A builder for <see cref="TelemetryConfig"/>.
    /// </summary>
    public static DeviceAccessFunction<TelemetryConfig> Builder { get; } = new DeviceAccessFunction<TelemetryConfig>(async (IDeviceAccess access) => {
        Failable<DeviceTelemetry> telemetry = await HardwareDeviceAccess.InvokeTraced<DeviceTelemetry>(parameter.DeviceTelemetry(), access,"Builder", "parameter.DeviceTelemetry()");
        if (telemetry.Failed) {
            // A failed read returns its exception, so no config with empty telemetry is produced.
            return telemetry.Exception;
        }
        DateTime systemTime = GetSystemTime(telemetry.Value);
        // The assignments rely on implicit conversions from Failable and DateTime to the property
        // types.
        return new TelemetryConfig() {
            Telemetry = telemetry,
            SystemTime = systemTime
        };
    });



    /// <summary>
    /// Falls back to default(DateTime) when the factory parameters have no device time entry;
    /// otherwise it converts the stored parameter value to a DateTime.
    /// </summary>
    public static DateTime GetSystemTime(DeviceTelemetry telemetry) => telemetry.FactoryParameter.Lookup.TryGetValue(ParameterTable.SYSTEM._05_Device_Time, out var time) ? time.Value.AsDateTime().Value : default;

}
