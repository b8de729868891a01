using System.Threading.Tasks;
using DallaDex.Configuration;
using DallaDex.Processing;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders;

public interface IDeviceBuilder
{
    public bool CanBuild(HardwareIdentifier id);

    Task<Failable<DRANOVEXDevice>> BuildDevice(IDeviceAccess device);
}


public static class IDeviceBuilderExtensions
{
    /// <summary>
    /// Checks CanBuild first and returns a failure instead of calling the builder for hardware it
    /// does not support.
    /// </summary>
    public static async Task<Failable<DRANOVEXDevice>> BuildDevice(this IDeviceBuilder self, IDeviceAccess device)
        => !self.CanBuild(device.Device)
        ? new DeviceBuilderException($"{device} not supported {self.GetType().Name}")
        : await self.BuildDevice(device);
}
