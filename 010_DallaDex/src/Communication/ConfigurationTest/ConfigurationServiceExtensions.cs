/*
 * Finds a configuration of a requested type on a device. HasConfig first uses IsConfig to check
 * whether the device itself is a DRANOVEXDeviceConf of that type. Otherwise it reads a public
 * IDeviceConfiguration property from the device by reflection. It then searches that object's own
 * IDeviceConfiguration properties for a value of the requested type.
 */
using DallaDex.Configuration.DeviceBuilders;
using LanmeDex;
using NorleRo.Reflexion;
using NorleRo.Reflexions;

namespace DallaDex.Communication.ConfigurationTest
{
    static public class ConfigurationServiceExtensions
    {
        static public bool HasConfig<TConfiguration>(this DRANOVEXDevice self, out TConfiguration config) where TConfiguration: LanmeDex.IDeviceConfiguration
        {
            if (self.IsConfig<TConfiguration>(out var deviceConfig)) {
                config = deviceConfig.Configuration;
                return true;
            } else if (self.GetType().TryGetPropertyValue(BindingFlagsSlim.Public, self, out LanmeDex.IDeviceConfiguration? configInstance) && configInstance != null) {

                var configProps = configInstance.GetType().GetProperties<LanmeDex.IDeviceConfiguration>(BindingFlagsSlim.Public);

                var matching = configProps.GetValues(configInstance)
                    .Where(item => item.Item2.GetType().Is<TConfiguration>());

                // When several properties hold a value of the requested type, the first one
                // returned wins.
                if (matching.Any()) {
                    config = (TConfiguration)matching.FirstOrDefault().Item2;
                    return true;
                }
            }

            config = default;
            return false;
        }
        static public bool IsConfig<TConfiguration>(this DRANOVEXDevice self, out DRANOVEXDeviceConf<TConfiguration> config) where TConfiguration : LanmeDex.IDeviceConfiguration
        {
            config = null;
            if (self.GetType().Is<DRANOVEXDeviceConf<TConfiguration>>()) {
                config = self as DRANOVEXDeviceConf<TConfiguration>;
            }

            // When the device is not that wrapper type, this returns false and leaves config null.
            return (config != null);
        }
    }
}
