/*
 * Device-builder contract, plus an extension that checks CanBuild before building.
 */
using System.Threading.Tasks;
using DallaDex.Configuration;
using DallaDex.Processing;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders;

/// <summary>
/// Erstellt ein Geräts-Instanz passend zu einer gegebenen <see cref="HardwareIdentifier"/>
/// </summary>
public interface IDeviceBuilder
{
    public bool CanBuild(HardwareIdentifier id);

    Task<Failable<DRANOVEXDevice>> BuildDevice(IDeviceAccess device);
}


public static class IDeviceBuilderExtensions
{
    /// <summary>
    /// IDeviceBuilder declares an instance BuildDevice with the same signature, and C# prefers
    /// instance methods. So builder.BuildDevice(access) skips this check, which runs only when
    /// called as IDeviceBuilderExtensions.BuildDevice; the inner call resolves to the instance
    /// method and does not recurse.
    /// </summary>
    public static async Task<Failable<DRANOVEXDevice>> BuildDevice(this IDeviceBuilder self, IDeviceAccess device)
        => !self.CanBuild(device.Device)
        ? new DeviceBuilderException($"{device} not supported {self.GetType().Name}")
        : await self.BuildDevice(device);
}
