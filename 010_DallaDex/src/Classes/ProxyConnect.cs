/*
 * Connects a device that is reached through a relay stick. ConnectDevice turns a non-hardware
 * identifier into a proxy identifier via CreateProxyDevice, then asks the hardware's endpoint to
 * connect. CreateProxyDevice picks a stick from the control devices supplied by the caller's
 * delegate. RF identifiers use the first RF remote stick, and BLE identifiers use either a direct
 * stick or a search across all BLE sticks; other communication types fail.
 */
using DallaDex.Communication;
using DallaDex.Communication.CommObjects;
using DallaDex.Configuration.Devices;
using DallaDex.Processing;
using IxdaVel.API;
using IxdaVel.Communication;
using IxdaVel.Types;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.Tracing;
using NorleRo.Types;



namespace DallaDex.Classes
{
    public sealed class ProxyConnect
    {
        public delegate Task<IReadOnlyList<ControlDevice>> ControlDelegate();

        /// <summary>
        /// Static, so a single BLE search helper is shared by every ProxyConnect instance.
        /// </summary>
        private static BluetoothStickAccess bleStick = new();


        public async Task<Failable<HardwareIdentifier>> ConnectDevice(IEventSource source, IDeviceIdentifier identifier, ControlDelegate controlDevices)
        {
            using var _ = Trace.StartActivity(source, "Connect with proxy device");

            if (identifier is not HardwareIdentifier hardware)
            {
                // The delegate is called only here, so a given HardwareIdentifier never triggers a
                // control device refresh.
                Failable<HardwareIdentifier> device = await CreateProxyDevice(identifier, await controlDevices());
                if (device.Failed)
                    return device.Exception;

                hardware = device;
            }

            // Both paths meet here, and the endpoint for the hardware is asked to connect it,
            // traced under the caller's source.
            return await HardwareDeviceAccess.Call(hardware,
                endpoint => endpoint.ConnectDevice(hardware), source);
        }



        public async Task<Failable<HardwareIdentifier>> CreateProxyDevice(IDeviceIdentifier identifier, IEnumerable<ControlDevice> devices)
        {
            if (identifier.IsRF())
            {
                if (devices.SelectType<RFRemoteStick>().FirstOrDefault() is RFRemoteStick remote)
                    return remote.GetProxyIdentifier(identifier);

                return new RemoteStickMissingException("UHF Devices requires a connected Remote Stick ");
            }

            if(identifier.CommType == CommType.BLE)
            {
                BLE_Stick[] remote = devices.SelectType<BLE_Stick>().ToArray();

                if (remote.Length == 0)
                    return new RemoteStickMissingException("BLE Devices requires a connected Remote Stick ");

                // A specific identifier with exactly one BLE stick takes the direct path. Two or
                // more sticks, or an unspecific identifier, go to the search across all sticks.
                if (identifier.IsSpecificDevice() && remote.Length == 1)
                    return remote[0].GetProxyIdentifier(identifier);

                return await bleStick.FindDevice(identifier, remote);
            }

            // Any communication type other than RF or BLE is returned as a failure, not thrown.
            return new NotSupportedException($"Proxy devices not supported for {identifier.CommType}");

        }
    }
}
