/*
 * Contracts for building configuration values from a device. IConfigBuilder derives a value from a
 * parameter list, from telemetry's factory parameters by default, or from a device access.
 * ConfigBuilder runs its abstract Build inside a trace activity named after the concrete type.
 */
using System.Threading.Tasks;
using DallaDex.Communication;
using DallaDex.Processing;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;

namespace DallaDex.Configuration.DeviceBuilders;

public interface IConfigBuilder<TValue>
{
    Failable<TValue> FromParameter(ParameterList telemetry);
    Failable<TValue> FromTelemetry(DeviceTelemetry telemetry)
        => FromParameter(telemetry.FactoryParameter);

    Task<Failable<TValue>> Build(IDeviceAccess access);
}

public abstract class ConfigBuilder<TConfig>

{
    public async Task<Failable<TConfig>> BuildConfig(IDeviceAccess access)
    {
        using var _ = Trace.StartActivity(access, GetType().Name + " Configuration");

        return await Build(access);
    }


    protected abstract Task<Failable<TConfig>> Build(IDeviceAccess access);
}
