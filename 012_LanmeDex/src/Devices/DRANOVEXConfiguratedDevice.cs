/*
 * Builds a device from an existing one and attaches a configuration to it.
 */
using NorleRo.Interfaces;

namespace LanmeDex.Devices;

public class DRANOVEXConfiguratedDevice(
    LanmeDex.DRANOVEXDevice device,
    IDeviceConfiguration configuration) : LanmeDex.DRANOVEXDevice(device)
{
    public IDeviceConfiguration Configuration {get;} = configuration;
}
