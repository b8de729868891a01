/*
 * Keeps the virtual release transmitters keyed by ID, tracks which ones are plugged in, and
 * reports changes. Creating a transmitter stores it and marks it connected. Plugging, unplugging
 * and deleting each push a status onto the shared stub connection subject, so its subscribers see
 * the device appear or disappear. Each of these then raises Changed for views.
 */
using NorleRo.Extensions;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using DallaDex.Devices;
using System.Reactive.Subjects;

namespace RTA.Simulation
{
    public class VirtualTransmitterCreator : ICanChange
    {
        // Add Virtual Transmitters
        public Dictionary<int, VirtualReleaseTransmitter> Transmitters { get; } = new();

        /// <summary>
        /// A shared subject taken from DeviceRegistrationStub, not owned by this instance, so every
        /// creator publishes to the same stream.
        /// </summary>
        private ISubject<DRANOVEXDeviceConnectionStatus> connectionEvents { get; } = DeviceRegistrationStub.ConnectionEventStub;

        private Signal changed = new Signal();
        private Selection pluggedIn = new();
        public ISignal Changed => changed;

        public void CreateTransmitter(uint ID)
        {
            // Duplicates are found by DeviceID, while the dictionary is keyed by tm.ID. Creating a
            // second transmitter with the same number returns here and sends no event.
            if (Transmitters.Any(f => f.Value.DeviceID == ID))
                return;

            var tm = new VirtualReleaseTransmitter(ID);
            Transmitters.AddOrUpdate(tm.ID, tm);

            ChangeConnectionState(tm, true);
        }

        /// <summary>
        /// True only while the device is in the pluggedIn selection.
        /// </summary>
        public bool Connected(IHasID tm) => pluggedIn.Includes(tm);

        /// <summary>
        /// Sends Disconnected on removal so listeners drop the device; unknown IDs are ignored.
        /// </summary>
        public void Delete(IHasID id)
        {
            if (!Transmitters.TryGetValue(id, out var tm))
                return;

            Transmitters.Remove(tm.ID);
            connectionEvents.OnNext(new(tm, IxdaVel.Types.DeviceStatus.Disconnected));
            changed.Notify();
        }

        /// <summary>
        /// Change Connection state: set if device is connected or not
        /// </summary>
        /// <param name="id"></param>
        /// <param name="connected"></param>
        public void ChangeConnectionState(IHasID id, bool connected)
        {
            if (!Transmitters.TryGetValue(id, out var tm))
                return;

            var status = connected ? IxdaVel.Types.DeviceStatus.Connected : IxdaVel.Types.DeviceStatus.Disconnected;
            // The event is sent before pluggedIn is updated, so a subscriber that queries
            // Connected while handling it still sees the old state.
            connectionEvents.OnNext(new(tm, status));


            if (connected)
                pluggedIn.Add(tm);
            else
                pluggedIn.Remove(tm);

            // Raised last, after both the event and the selection update.
            changed.Notify();
        }
    }
}
