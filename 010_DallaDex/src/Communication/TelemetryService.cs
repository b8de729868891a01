/*
 * Caches telemetry per device and publishes the cached set through a list channel. A lookup
 * returns the cached entry if one exists. Otherwise it reads the telemetry through the comm,
 * stores it, and pushes a fresh snapshot of every cached entry to subscribers.
 */
using System.Collections.Generic;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Types;

using LanmeDex;
using DallaDex.Devices;
using System.Linq;

namespace DallaDex.Communication
{
    public class TelemetryService
    {
        readonly IParameterComm comm;
        Dictionary<IDeviceIdentifier, TelemetryDevice> telemetryCache = new();

        public IListChannel<TelemetryDevice> AvailableTelemetry => availableTelemetry;
        ListChannelSource<TelemetryDevice> availableTelemetry { get; }

        public TelemetryService(IParameterComm comm)
        {
            this.comm = comm;
            availableTelemetry = new ListChannelSource<TelemetryDevice>();
        }

        /// <summary>
        /// Makes the next lookup for this device read again from the device, but sends no channel
        /// update, so subscribers keep seeing the old entry.
        /// </summary>
        public void ClearCacheEntry(DRANOVEXDevice device) => telemetryCache.Remove(device);

        public async Task<Failable<DeviceTelemetry>> GetDeviceTelemetry(DRANOVEXDevice device)   // This is the one that updates the AvailableTelemetry
        {
            // Get it from cache
            if (telemetryCache.TryGetValue(device, out var telDevice))
                return telDevice.Telemetry;

            // Or Get it from terminal
            var telResult = await comm.GetDeviceTelemetry(device);
            if (telResult.Failed) return telResult.Exception;

            // And store it in the cache
            if (!telemetryCache.TryAdd(device, new TelemetryDevice(device, telResult)))
                return telResult;
            pushUpdatedTelemetryChannel();

            // And return what you found
            return telResult;
        }

        void pushUpdatedTelemetryChannel()
        {
            // Copies each cached entry into a new record before replacing the channel's whole
            // source.
            availableTelemetry.UpdateSource(telemetryCache.Values.Select(d => new TelemetryDevice(d.Device, d.Telemetry)));
        }
    }
}   
