/*
 * Alternative base builder that ensures it has a DRANOVEXDevice before building. An access that is
 * not a device is first identified through a static IdentificationBuilder, and then the abstract
 * Build receives both the access and the device. Helpers wrap a message or a failed Failable in
 * DeviceBuilderException, the error type the builders return inside failures.
 */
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
    #region DRANOVEXDevice Builder
    #region Fields

    /// <summary>
    /// Static, so one identification builder is shared by every subclass and instance.
    /// </summary>
    static IdentificationBuilder identificationBuilder = new IdentificationBuilder();

    #endregion

    #region Factory
    /// <summary>
    /// An access that is already a DRANOVEXDevice skips identification; any other access is identified
    /// first, and a failed identification ends the build.
    /// </summary>
    public async Task<Failable<DRANOVEXDevice>> BuildDevice(IDeviceAccess hardware)
    {
        DRANOVEXDevice? device = hardware as DRANOVEXDevice;

        if (device is null)
        {
            var identityResult = await identificationBuilder.BuildDevice(hardware);

            if (identityResult.Failed)
            { return identityResult.Exception; }

            // Reached only after identification succeeded, so the result carries a device.
            device = (DRANOVEXDevice)identityResult;
        }

        return await Build(hardware, device);
    }
    #endregion
    #endregion


    #region Abstractions
    public abstract Task<Failable<DRANOVEXDevice>> Build(IDeviceAccess access, DRANOVEXDevice device);

    public abstract bool CanBuild(HardwareIdentifier id);
    #endregion

    #region Helpers

    protected Failable<DRANOVEXDevice> _fail(string msg)
        => Failable.Error<DRANOVEXDevice>(new DeviceBuilderException(msg));

    protected Failable<DRANOVEXDevice> _fail(Failable fail)
        => Failable.Error<DRANOVEXDevice>(new DeviceBuilderException(fail.Exception.Message, fail.Exception));

    #endregion
}


/// <summary>
/// Exception type returned inside failed Failables by these builders. Its constructors match
/// Exception's message and message-plus-inner forms.
/// </summary>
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
