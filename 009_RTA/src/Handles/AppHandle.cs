/*
 * Sets up the application handle. AppHandle owns a device display bus and a transmitter bus
 * created from the transmitter list, and it carries the key-file handle it is given.
 * HandleDecorator forwards these three members to a wrapped handle, so view handles can add their
 * own missions while sharing one set of buses. IDLookup is an integer-keyed dictionary whose
 * contents are replaced as a whole. TransmitterDevice pairs a device identifier with its
 * transmitter.
 */
using MoreLinq;
using DallaDex.Configuration.Devices;
using LanmeDex;
using NorleRo;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Types;

namespace RTA.Handles
{
    public class IDLookup<TValue> : NorleRo.Classes.DictionaryDecorator<int, TValue>
    {
        public void UpdateSource(System.Collections.Generic.IDictionary<int, TValue> newValue)
        {
            // Clearing first drops keys that newValue lacks, so afterwards the lookup holds
            // exactly newValue's entries.
            this.Clear();
            newValue.ForEach(this.Add);
        }
    }

    public record TransmitterDevice(IDeviceIdentifier? Device, ReleaseTransmitter? Transmitter) : IOptional
    {
        public static TransmitterDevice Empty { get => new(null, null); }

        /// <summary>
        /// Empty has both parts null, so its HasValue is false; a value needs both the device and
        /// the transmitter.
        /// </summary>
        public bool HasValue => Device != null && Transmitter != null;
    }

    public class AppHandle : IAppHandle, IMayHaveOwner, IMayHaveName, IHasName, IOwner
    {
        public IOwner Owner { get; set; }
        object IMayHaveOwner.Owner { get => Owner; set => Owner = (IOwner)value; }
        public string Name { get; set; }
        public IBusChannel<ReleaseTransmitter> TransmitterBus { get; }
        public IBus<DeviceDisplayContext> DisplayBus { get; }
        public IKeyFileHandle Keyfiles { get; }

        public AppHandle(IOwner owner, IListChannel<ReleaseTransmitter> Transmitters, IKeyFileHandle keyfiles)
        {
            // The handle's name is derived from the owner's name.
            this.OwnedBy((owner, $"{owner.Name()} App Handle"));

            // Declaring required values
            this.DisplayBus = new Bus<DeviceDisplayContext>().OwnedBy((this, "Device Context"));
            this.TransmitterBus = Transmitters.CreateBus((this, "Release Transmitters"));

            this.Keyfiles = keyfiles;
        }
    }

    public class HandleDecorator : IAppHandle
    {
        /// <summary>
        /// All bus and key-file access goes through this handle, so stacked decorators reach the
        /// same root instances.
        /// </summary>
        private readonly IAppHandle other;

        public IBusChannel<ReleaseTransmitter> TransmitterBus { get => other.TransmitterBus; }
        public IBus<DeviceDisplayContext> DisplayBus { get => other.DisplayBus; }
        public IKeyFileHandle Keyfiles { get => other.Keyfiles; }

        public HandleDecorator(IAppHandle other)
        {
            this.other = other;
        }
    }
}
