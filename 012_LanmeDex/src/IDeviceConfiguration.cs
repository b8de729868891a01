namespace LanmeDex;

/// <summary>
/// Marks a configuration that can be attached to a device (see IDeviceConfigurationExtensions.Configurate).
/// </summary>
public interface IDeviceConfiguration
{
}
