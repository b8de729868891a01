/*
 * A configuration step for devices: CanConfig tells whether it applies to a device, and
 * Configurate asynchronously returns the configured device or a failure.
 */
using DynamicData;
using DallaDex.Configuration.Devices;
using LanmeDex;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace DallaDex.Configuration.DeviceBuilders
{
    public interface IDeviceConfiguration
    {
        public bool CanConfig(DRANOVEXDevice device);
        public Task<Failable<DRANOVEXDevice>> Configurate(DRANOVEXDevice device);
    }
}
