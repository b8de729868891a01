/*
 * Wraps tracing for device configuration. Build opens a "Device Config" activity tagged with the
 * hardware ID and returns it, and the caller disposes it to end the activity. BuildResult and
 * Status record events.
 */
using DallaDex.Devices;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;
using IxdaVel.Types;

namespace DallaDex.Configuration
{
    internal static class TraceConfig
    {
        const string BUILD_DEVICE = "Device Config";

        internal static IDisposable Build(HardwareIdentifier hardwareID)
        {
            var act = NorleRo.Tracing.Trace.StartActivity<DeviceRegistration>(BUILD_DEVICE, hardwareID);
            Trace.Tag("Device", hardwareID);
            return act;
        }
        internal static void BuildResult(Failable<DRANOVEXDevice> result)
        {

            // A failed result records no event.
            if (result.Success) Trace.Event("Configurated : " + result.Value.FriendlyName());
        }

        internal static void Status(DRANOVEXDevice device, DeviceStatus status) => Trace.Event($"{status} : {device.FriendlyName()}");
    }
}
