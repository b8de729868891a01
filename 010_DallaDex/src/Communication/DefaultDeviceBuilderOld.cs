/*
 * Builds a DRANOVEXDevice from a hardware identifier and raw registration parameters. BuildDevice
 * parses the bytes into a ParameterList and derives a software identifier from it. It only creates
 * the device when that identifier names a specific device; otherwise it returns a
 * DeviceConfigException. Subclasses can extend the result by overriding furtherConfiguration,
 * which by default returns the device unchanged.
 */
using DallaDex.Configuration.DeviceBuilders;
using NorleRo.Classes;
using NorleRo.Types;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.DeviceConfiguration;

namespace DallaDex.Communication
{
    class DefaultDeviceBuilderOld
    {
        public Failable<DRANOVEXDevice> BuildDevice(HardwareIdentifier hardwareID, ByteArray registrationParamters) {
            var paramters = new ParameterList(registrationParamters);
            var softwareID = new SoftwareIdentifier(paramters, hardwareID.CommType);

            if (((IDeviceIdentifier)softwareID).IsSpecificDevice()) {
                var device = new DRANOVEXDevice(hardwareID, softwareID);
                return furtherConfiguration(device, paramters);
            }

            return new Failable<DRANOVEXDevice>(new DeviceConfigException($"Software Version of {hardwareID} could not be configured."));
        }

        virtual protected Failable<DRANOVEXDevice> furtherConfiguration(DRANOVEXDevice device, ParameterList setupParamters) => new Failable<DRANOVEXDevice>(device);
    }
}
