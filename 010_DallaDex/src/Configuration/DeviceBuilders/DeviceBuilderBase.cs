using System;
using System.Threading.Tasks;
using DallaDex.Configuration;
using DallaDex.Processing;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders;

public abstract class DeviceBuilderBase : IDeviceBuilder
{
    #region VASDevice Builder
    #region Fields

    static IdentificationBuilder identificationBuilder = new IdentificationBuilder();

    #endregion

    #region Factory
    /// <summary>
    /// An access that is already a VASDevice skips identification; any other access is identified
    /// first, and a failed identification ends the build.
    /// </summary>
    public async Task<Failable<VASDevice>> BuildDevice(IDeviceAccess hardware)
    {
        VASDevice? device = hardware as VASDevice;

        if (device is null)
        {
            var identityResult = await identificationBuilder.BuildDevice(hardware);

            if (identityResult.Failed)
            { return identityResult.Exception; }

            device = (VASDevice)identityResult;
        }

        return await Build(hardware, device);
    }
    #endregion
    #endregion


    #region Abstractions
    /// <summary>
    /// Gets the identified device together with the access used to reach the hardware.
    /// </summary>
    public abstract Task<Failable<VASDevice>> Build(IDeviceAccess access, VASDevice device);

    public abstract bool CanBuild(HardwareIdentifier id);
    #endregion

    #region Helpers

    /// <summary>
    /// Wraps the message in a DeviceBuilderException as a failed result.
    /// </summary>
    protected Failable<VASDevice> _fail(string msg)
        => Failable.Error<VASDevice>(new DeviceBuilderException(msg));

    /// <summary>
    /// Keeps the original exception as the inner exception and reuses its message.
    /// </summary>
    protected Failable<VASDevice> _fail(Failable fail)
        => Failable.Error<VASDevice>(new DeviceBuilderException(fail.Exception.Message, fail.Exception));

    #endregion
}


public class DeviceBuilderException : Exception
{
    public DeviceBuilderException(string message)
        : base(message)
    {

    }

    public DeviceBuilderException(string message, Exception innerException)
        : base(message, innerException)
    {

    }
}
