/*
 * Pairs a device with its connection status, as pushed through DeviceRegistration's
 * ConnectionEvents.
 */
using IxdaVel.Types;
using LanmeDex;

namespace DallaDex.Classes
{
    public record DRANOVEXDeviceConnectionStatus(DRANOVEXDevice Device, DeviceStatus Status);
}
