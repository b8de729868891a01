/*
 * Helpers that announce devices as connected. One publishes an existing device object directly;
 * the other resolves a device stored on a terminal and feeds it through the static connect path,
 * so every registration builds or reuses it.
 */
#nullable enable
using DallaDex.Devices;
using IxdaVel;
using IxdaVel.Communication;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DallaDex.Devices
{
    public static class DeviceRegistrationExtensions
    {
        public static void Connect(this DeviceRegistration self, DRANOVEXDevice device)
            => self.NotifyStatus(device, IxdaVel.Types.DeviceStatus.Connected);

        public static void ConnectCollar(this TerminalDevice self, IDeviceIdentifier device)
        {
            var comm = self.HardwareID.CommIdentifier;

            if(self.StoredDevices.TryGetID(device, out var dev))
            {
                DeviceRegistration.Connect(dev.AsHardwareDevice(comm));
            }
        }
    }
}
