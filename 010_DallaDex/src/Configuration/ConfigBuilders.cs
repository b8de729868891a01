/*
 * Defines the abstract step that configures a registered device through device access and returns
 * the configured device or a failure. A RunCam builder derives from it.
 */
using DallaDex.Communication;
using DallaDex.Communication.Implementation;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.Devices;
using NorleRo.Classes;
using LanmeDex.Data;

namespace DallaDex.Configuration
{
    public abstract class ConfigBuilderBase
    {
        public abstract Task<Failable<DRANOVEXDevice>> ConfigDevice(IDeviceAccessControl access, DRANOVEXDevice registered);
    }


    public partial class RunCamConfigBuilder : ConfigBuilderBase
    {
    }
}
