/*
 * Generic base for builders that produce a specific device subtype. BuildDevice opens a trace
 * activity, awaits the subclass's BuildDeviceConfig and widens the typed result, passing failures
 * through unchanged. CanBuild accepts every hardware identifier unless a subclass overrides it.
 */
using System.Threading.Tasks;
using DallaDex.Configuration;
using DallaDex.Processing;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders;

public abstract class DeviceBuilder<TDevice> : IDeviceBuilder where TDevice : DRANOVEXDevice
{
    #region DRANOVEXDevice Builder
    #region Factory
    /// <summary>
    /// Traced under the builder type and the device's comm identifier; the typed result is widened
    /// to DRANOVEXDevice.
    /// </summary>
    public async Task<Failable<DRANOVEXDevice>> BuildDevice(IDeviceAccess access)
    {
        // The using declaration keeps the activity open until the method returns, so the awaited
        // build runs inside it.
        using var _ = Trace.StartActivity(access, $"{GetType().Name}({access.Device.CommIdentifier})");

        var deviceResult = await BuildDeviceConfig(access);

        if (deviceResult.Failed)
        { return deviceResult.Exception; }

        return (DRANOVEXDevice)deviceResult.Value;
    }
    #endregion
    #endregion


    public virtual bool CanBuild(HardwareIdentifier id)
        => true;

    #region Abstractions
    public abstract Task<Failable<TDevice>> BuildDeviceConfig(IDeviceAccess device);
    #endregion
}
