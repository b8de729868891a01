/*
 * Wraps an existing DRANOVEXDevice, passed to the base constructor, together with a read-only
 * configuration of type TConfiguration.
 */
using DallaDex.Communication;
using DallaDex.Configuration.DeviceBuilders;
using LanmeDex;
using NorleRo.Reflexion;
using NorleRo.Reflexions;

namespace DallaDex.Communication.ConfigurationTest
{
    public class DRANOVEXDeviceConf<TConfiguration>: DRANOVEXDevice where TConfiguration: LanmeDex.IDeviceConfiguration
    {
        public DRANOVEXDeviceConf(DRANOVEXDevice device, TConfiguration config) : base(device) {
            Configuration = config;
        }

        public TConfiguration Configuration { get; }
    }
}
