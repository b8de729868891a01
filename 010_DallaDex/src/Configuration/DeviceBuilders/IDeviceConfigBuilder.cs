/*
 * Reports whether a software identifier is supported and initializes a device, returning the
 * initialized device as a Failable.
 */
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.DeviceConfiguration;
using NorleRo.Classes;

namespace DallaDex.Configuration.DeviceBuilders
{
    public interface IDeviceConfigBuilder
    {
        public bool CanConfig(SoftwareIdentifier SoftwareID);

        public Failable<DRANOVEXDevice> Initialize(DRANOVEXDevice device);
    }
}
