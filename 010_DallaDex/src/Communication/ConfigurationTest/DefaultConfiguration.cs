/*
 * Declares DefaultConfiguration, a class with no members, so it carries no state or behavior.
 */
using LanmeDex;
using NorleRo.Classes;
using DallaDex.Configuration.DeviceBuilders;
using LanmeDex.Data;
using DallaDex.Configuration.Devices;
using NorleRo.Generics;
using LanmeDex.DevCommands;
using DallaDex.Communication.Data;

namespace DallaDex.Communication.ConfigurationTest
{
    public class DefaultConfiguration
    {
        
    }
}
