/*
 * Typed variant whose Configuration hides the base property and returns the same object as
 * TConfig.
 */
namespace LanmeDex.Devices;

public class DRANOVEXDevice<TConfig>(LanmeDex.DRANOVEXDevice device, TConfig configuration) 
    : DRANOVEXConfiguratedDevice(device,configuration) where TConfig : IDeviceConfiguration
{
    public new TConfig Configuration {get;} = configuration; 
}
