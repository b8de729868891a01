/*
 * Turns any device identifier into an identified device by one of three routes. An already
 * identified device is returned as is. Identifiers that must connect go through a shared
 * ProxyConnect, which is fed the runtime's control devices. All others are looked up among
 * connected hardware, and the resulting hardware identifier is identified by the runtime.
 */
using Microsoft.Win32;
using static DallaDex.Classes.ProxyConnect;
using IxdaVel.API;
using IxdaVel.Communication;
using LanmeDex;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Classes
{
    /// <summary>
    /// Resolves any device identifier into an identified DRANOVEXDevice, going through a relay stick
    /// when the identifier requires a proxy connection.
    /// </summary>
    public sealed class DeviceConnect : ContentLibraryRuntime, IDeviceConnect
    {
        private static ProxyConnect proxyConnect = new();


        public async Task<Failable<DRANOVEXDevice>> Connect(IDeviceIdentifier identifier, IEventSource cancelation = null)
        {
            if (identifier is DRANOVEXDevice connected)
                return connected;

            // For a HardwareIdentifier the lookup only confirms the device is present. On success
            // the given identifier itself, not the found one, is passed on to identification.
            if (identifier is HardwareIdentifier hardware && !identifier.MustConnect())
            {
                var found = await Runtime.FindHardware(identifier);
                
                if (found.Failed)
                    return found.Exception;
            }
            else if (identifier.MustConnect())
            {
                // When no cancelation source is passed, a new event source is created for this
                // call.
                var connection = await proxyConnect.ConnectDevice(cancelation ?? IEventSource.Create(""), identifier, Runtime.GetControlDevices);

                if (connection.Failed)
                    return connection.Exception;

                // Reassigns the pattern variable so that all three routes end in the single
                // identification call below.
                hardware = connection;
            }
            else
            {
                var found = await Runtime.FindHardware(identifier);

                if (found.Failed)
                    return found.Exception;

                hardware = found;
            }

            return await Runtime.IdentifyConnectedHardware(hardware);
        }

    }
}
