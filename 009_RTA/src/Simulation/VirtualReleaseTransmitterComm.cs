/*
 * Stands in for terminal communication by acting directly on an in-memory
 * VirtualReleaseTransmitter. Each method returns an exception result for any other terminal type.
 * Otherwise it changes or reads the device's stored list, waits to imitate link latency, and then
 * calls the notifyChanged callback given to the constructor.
 */
using System;
using System.Threading.Tasks;
using DallaDex.Communication;
using DallaDex.Configuration.DeviceBuilders;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Types;

namespace RTA.Simulation
{
    public class VirtualReleaseTransmitterComm : ITerminalCommSlim
    {
        /// <summary>
        /// Milliseconds. Add and remove wait 150, while reading the list waits 150 / 5 = 30.
        /// </summary>
        const int commDelay = 150;
        private readonly Action notifyChanged;
        public VirtualReleaseTransmitterComm(Action notifyChanged)
        {
            this.notifyChanged = notifyChanged;
        }
        public async Task<Failable> AddDevice(TerminalDevice terminal, IDeviceIdentifier collar)
        {
            if (terminal is not VirtualReleaseTransmitter rt)
                return new Exception("Debug Device Error");

            // The device changes before the delay, so its stored list already differs while the
            // call is still pending.
            rt.AddDevice(collar);
            await Task.Delay(commDelay);
            notifyChanged();
            return true;
        }
        public async Task<Failable<CollarList>> GetDeviceList(TerminalDevice terminal)
        {
            if (terminal is not VirtualReleaseTransmitter rt)
                return new Exception("Debug Device Error");

            await Task.Delay(commDelay / 5);
            notifyChanged();
            // The stored devices are copied into a new CollarList, so the result is a separate
            // collection from the device's own list.
            var list = new CollarList();
            list.AddRange(rt.StoredDevices);
            return list;
        }
        public async Task<Failable> RemoveDevice(TerminalDevice terminal, IDeviceIdentifier collar)
        {
            if (terminal is not VirtualReleaseTransmitter rt)
                return new Exception("Debug Device Error");

            rt.RemoveDevice(collar);
            await Task.Delay(commDelay);
            notifyChanged();
            return true;
        }
    }
}
