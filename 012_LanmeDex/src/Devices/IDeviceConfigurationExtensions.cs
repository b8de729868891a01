using NorleRo.Interfaces;
using LanmeDex.Data;

namespace LanmeDex.Devices;

public static class IDeviceConfigurationExtensions
{
    /// <summary>
    /// Attach a configuration to a Device
    /// </summary>
    /// <param name="self"></param>
    /// <param name="config"></param>
    /// <returns></returns>
    public static DRANOVEXConfiguratedDevice Configurate(this DRANOVEXDevice self, IDeviceConfiguration config) 
        => new(self, config);

    /// <summary>
    /// The generic overload keeps the configuration's static type, so Configuration returns TConfig
    /// without a cast.
    /// </summary>
    public static DRANOVEXDevice<TConfig> Configurate<TConfig>(this DRANOVEXDevice self, TConfig config) where TConfig : IDeviceConfiguration
        => new(self, config); 
}
