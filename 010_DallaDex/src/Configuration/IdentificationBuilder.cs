/*
 * Builds a DRANOVEXDevice for any hardware that is not a control device by reading its software
 * identifier over the device access. DeviceIdentification uses it when the solution builders
 * cannot handle the hardware.
 */
using System;
using System.Threading.Tasks;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Processing;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Configuration;
public class IdentificationBuilder : DeviceBuilder<DRANOVEXDevice> {

    private SoftwareIdentifierBuilder configBuilder = new();

    public override bool CanBuild(HardwareIdentifier id) {
        return !id.IsControlDevice();
    }


    public override async Task<Failable<DRANOVEXDevice>> BuildDeviceConfig(IDeviceAccess device) {

        // If reading the software identifier fails, its exception is returned and no device is
        // built.
        Failable<SoftwareIdentifier> software = await this.configBuilder.BuildConfig(device);
        if (software.Failed) {
            return software.Exception;
        }

        return new DRANOVEXDevice(device.Device, software);
    }
}
