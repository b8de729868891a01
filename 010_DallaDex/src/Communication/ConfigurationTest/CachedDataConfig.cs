/*
 * Declares CachedDataConfig, an IDataConfiguration with no members of its own.
 */
using DallaDex.Communication.Data;
using LanmeDex;
using LanmeDex.Data;
using DallaDex.Configuration.DeviceBuilders;

namespace DallaDex.Communication.ConfigurationTest
{
    public class CachedDataConfig : IDataConfiguration
    {

    }
}
