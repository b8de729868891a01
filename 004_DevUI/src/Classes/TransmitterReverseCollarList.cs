/*
 * Builds a reverse index from device ID to the ReleaseTransmitter objects whose StoredDevices
 * contain that device. Add and UpdateSource set IsUpdating while they change the dictionary, and
 * Value returns the separate empty dictionary during that time. UpdateSource clears the index and
 * refills it, while Add appends one transmitter on top of what is already there.
 */
namespace DevUI.Classes
{
    using System.Collections.Generic;
    using LanmeDex;
    using NorleRo.Interfaces;
    using NorleRo.Linq;

    public class TransmitterReverseCollarList : ILocking, IHasValue<IReadOnlyDictionary<int, List<ReleaseTransmitter>>>
    {
        private Dictionary<int, List<ReleaseTransmitter>> empty = new Dictionary<int, List<ReleaseTransmitter>>();
        private Dictionary<int, List<ReleaseTransmitter>> source = new Dictionary<int, List<ReleaseTransmitter>>();
        public bool IsUpdating { get; private set; } = false;
        public IReadOnlyDictionary<int, List<ReleaseTransmitter>> Value => IsUpdating ? empty : source;

        public void Add(ReleaseTransmitter transmitter) {
            IsUpdating = true;
            addRange(transmitter);
            IsUpdating = false;
        }

        public void UpdateSource(IEnumerable<ReleaseTransmitter> transmitter) {
            IsUpdating = true;
            source.Clear();
            transmitter.ForEach(addRange);
            IsUpdating = false;
        }

        private void addRange(ReleaseTransmitter owner)
           => owner.StoredDevices.ForEach(dev => add(dev, owner));

        private void add(NorleRo.Types.IDeviceIdentifier id, ReleaseTransmitter owner) {
            // The ID is narrowed to int, and transmitters that store the same device share one
            // list. A transmitter that stores a device twice appears twice in that list, and
            // calling Add again for a transmitter duplicates its entries.
            int devId = (int)id.DeviceID;

            if (source.TryGetValue(devId, out var list))
                list.Add(owner);

            else
                source.Add(devId, new List<ReleaseTransmitter> { owner });
        }
    }
}
