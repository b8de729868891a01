/*
 * Turns a configuration value into a device access function, which yields a Failable task when
 * later run against a device access.
 */
using DallaDex.Processing;
using LanmeDex;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders
{
    public interface IConfigWriter<TValue>
    {
        DeviceAccessFunction WriteConfig(TValue config);
    }
}
