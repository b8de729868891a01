/*
 * Pairs a device with the connection status reported for it.
 */
#nullable enable
using LanmeDex;
using IxdaVel.Types;

namespace DallaDex.Devices
{
    public record DRANOVEXDeviceConnectionStatus(DRANOVEXDevice Device, DeviceStatus Status);
}
