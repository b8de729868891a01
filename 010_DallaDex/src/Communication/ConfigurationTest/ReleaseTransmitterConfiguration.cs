/*
 * A LanmeDex device configuration whose data configuration is a new CachedDataConfig created for
 * each instance.
 */
using DallaDex.Configuration.DeviceBuilders;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.DevCommands;
using NorleRo.Classes;

namespace DallaDex.Communication.ConfigurationTest
{
    public class ReleaseTransmitterConfiguration : LanmeDex.IDeviceConfiguration
    {
        public IDataConfiguration Data { get; } = new CachedDataConfig();
        
    }
}
