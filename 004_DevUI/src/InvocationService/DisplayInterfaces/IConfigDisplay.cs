using DallaDex.Configuration;

namespace DevUI.InvocationService.DisplayInterfaces;

/// <summary>
/// A display of a device's telemetry configuration; the component analyzer collects these to update
/// them when a configuration is read.
/// </summary>
public interface IConfigDisplay : IDeviceDisplay<ITelemetryConfig>
{
}
