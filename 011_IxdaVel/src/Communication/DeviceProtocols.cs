/*
 * Connects the API to device protocols: a singleton turns Windows device arrival and removal
 * events into change notifications, CommandArray builds command frames as a byte list, and
 * ProtocolCollection groups protocol objects under one device ID. ProtocolManager takes the
 * collections, keeps versioned ones apart and keys the rest by CommType. TryGetProtocol then
 * returns the first registered object that implements the requested protocol interface. It
 * searches Bluetooth-stick protocols, then versioned collections, then many-device collections,
 * then the default set for the device's CommType. DriverCommunicationDocumentation only carries
 * descriptive text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Management;
using NorleRo.Classes;
using NorleRo.Linq;
using static NorleRo.MetaProgramming.Documentations.DocumentationNote;
using NorleRo.Reflexion;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;
using IxdaVel.Communication;
using NorleRo.Logging;

namespace IxdaVel.Communication
{
    /// <summary>
    /// Holds only the documentation text in Description and has no behavior of its own.
    /// </summary>
    public class DriverCommunicationDocumentation : NorleRo.MetaProgramming.Documentations.DocumentationNote.Document, NorleRo.MetaProgramming.Documentations.DocumentationNote.Marker
    {
        public static string Description { get; } =
@"    #type [EndpointExecution] 
        a helper class that a emits a transaktion delegate for a given hardware.
        
        #see [ProtocolManager] All protocols used by the API are initialized 
        #core [ConnectDevice] Abstraction layer that hides that some devices need to be connected to
        #uses [ProtocolExecution] Afer a protocol is found it needs to be converted into a 
        
    
    #type [ProtocolExecution]
        Transforms a protocol into a Hardware Function

        # Hardware Functions 
            Stored delegate that abstracts connection and communication layer 

            #type [HardwareFunction]
            #type [HardwareFunction]
        
        #core [Execute]
            - connects to device 
            - executes a given protocol with the connection
            - wrapps and logs errors
    
    #see [DeviceProtcolsDocumentation]
    #see [ProtocolFrameworkDocumentation]
";
    }


    /// <summary>
    /// Process-wide watcher reached only through Instance; the private constructor subscribes to
    /// WMI once, when the static singleton field is initialized.
    /// </summary>
    class Win32USBWatcher : Changeable, IUSBWatcher
    {
        static Win32USBWatcher singleton = new Win32USBWatcher();
        public static Win32USBWatcher Instance => singleton;

        /// <summary>
        /// Arrivals and removals each get their own Debouncer with a 250 ms Throttle, so a burst of
        /// one kind does not hold back a notification of the other.
        /// </summary>
        class _debouncer
        {
            static readonly TimeSpan Throttle = TimeSpan.FromMilliseconds(250);
            Debouncer
            arrived = new Debouncer() { Throttle = Throttle },
            removed = new Debouncer() { Throttle = Throttle };

            public enum eventType { arrived, removed }
            /// <summary>
            /// An event type outside the two members never passes.
            /// </summary>
            public bool CanContinue(eventType type) => type switch
            {
                eventType.arrived => arrived.CanContinue(),
                eventType.removed => removed.CanContinue(),
                _ => false
            };
        }
        _debouncer debouncer;

        Win32USBWatcher()
        {
            // WMI exists only on Windows; elsewhere no change events are raised and devices are
            // found by the explicit scans alone.
            // The same holds where Windows lacks the .NET Framework WMI helper (as under Wine).
            if (!OperatingSystem.IsWindows()) return;
            try
            {
                // In Win32_DeviceChangeEvent, EventType 2 is a device arrival and 3 a removal; one
                // watcher per kind lets the handler know the kind without reading the event data.
                startQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 2", _debouncer.eventType.arrived);
                startQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 3", _debouncer.eventType.removed);
            }
            catch (Exception e) when (e.GetBaseException() is PlatformNotSupportedException) { }
        }

        private void startQuery(string QueryString, _debouncer.eventType type)
        {
            ManagementEventWatcher watcher = new ManagementEventWatcher(new WqlEventQuery(QueryString));
            // The event arguments are discarded; only the kind of change travels on to the
            // debouncer.
            watcher.EventArrived += (_, __) => NotifyChanged(type);
            watcher.Start();
        }

        void NotifyChanged(_debouncer.eventType type)
        {
            // The debouncer is created on the first event, and that first event is forwarded
            // without being throttled; later events must pass the per-kind Debouncer.
            if (debouncer is null) { debouncer = new _debouncer(); NotifyChanged(); return; }

            if (debouncer.CanContinue(type))
            {
                NotifyChanged();
            }            
        }

        public event EventHandler DeviceChangedEvent;

        /// <summary>
        /// Raises the base Changeable notification first and then DeviceChangedEvent, so both kinds
        /// of subscriber hear each change that gets through.
        /// </summary>
        public override void NotifyChanged()
        {
            base.NotifyChanged();
            DeviceChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Fluent overloads on CommandArray; each writes into the same byte list and returns the same
    /// instance so calls can be chained.
    /// </summary>
    public static class CommandArrayExtensions
    {
        /// <summary>
        /// A byte argument binds to the instance Set(int, int, int, Endian), so Set(3, 0x7F) writes
        /// one little-endian byte 0x7F at index 3.
        /// </summary>
        public static CommandArray Set(this CommandArray self, int position, byte value) => self.Set(position, 1, value);
        public static CommandArray Set(this CommandArray self, int position, int length, uint value) => self.Set(position, length, (int)value);
        public static CommandArray Set(this CommandArray self, int position, int length, ByteArray value)
        {
            self.cmd.SetLength(length);
            self.cmd.SetFromIndex(position, value);
            return self;
        }

        public static CommandArray Set<TEnum>(this CommandArray self, int position, int length, TEnum value)
            where TEnum : Enum
        {
            value.ToByteArray(length);
            return self.Set(position, length, value.ToByteArray(length));
        }
        
        /// <summary>
        /// The command byte is placed at index 0 and is one byte wide.
        /// </summary>
        public static CommandArray Command(this CommandArray self, byte value) => self.Set(0, 1, value);
        public static CommandArray Command<TEnum>(this CommandArray self, TEnum value)
            where TEnum : Enum
        {
            return self.Set(0, 1, value);
        }
        /// <summary>
        /// Stores mask OR value as one byte at position; e.g. mask 0x80 with value 0x05 writes
        /// 0x85.
        /// </summary>
        public static CommandArray SetMasked(this CommandArray self, int position, byte mask, byte value)
        {
            self.cmd.SetFromIndex(position, new byte[] { (byte)(mask | value) });
            return self;
        }
    }

    /// <summary>
    /// Mutable command frame backed by a ByteList; it converts implicitly to ByteArray for sending
    /// and from any ByteField by serializing that field.
    /// </summary>
    public class CommandArray
    {
        internal ByteList cmd;

        public static bool LogCommandCreation { get; set; }

        public static CommandArray FromConstructor<TByteField>(int length, TByteField field)
            where TByteField : ByteField
        {
            var constructor = ByteField.CreateConstructor<TByteField>().Value;

            return new CommandArray(constructor.Serializer(field));
        }

        public static implicit operator ByteArray(CommandArray arr) => arr.cmd;
        public static implicit operator CommandArray(ByteField arr)
        {
            if(LogCommandCreation)
                Log.Debug(ByteField.Print(arr));
            
            // The constructor is looked up by the runtime type, so a subclass passed as ByteField
            // is serialized with its own layout.
            return new CommandArray(ByteField.CreateConstructor(arr.GetType()).Value.Serializer(arr));
        }

        public int Length => cmd.Count;

        public CommandArray(int cmdLength)
        {
            cmd = new ByteList(cmdLength);
        }
        public CommandArray(ByteArray init)
        {
            cmd = init.Edit();
        }

        /// <summary>
        /// Sets the list length to position + length, then writes value as length bytes in the
        /// chosen order; e.g. Set(2, 2, 0x1234) puts 0x34 at index 2 and 0x12 at index 3 with the
        /// default little-endian order.
        /// </summary>
        public CommandArray Set(int position, int length, int value, Endian endian = Endian.Little)
        {
            cmd.SetLength(position + length);
            cmd.SetFromIndex(position, value.ToByteArray(length, endian));
            return this;
        }

        public override string ToString()
        {
            return $"{(ByteArray)cmd}";
        }
    }

    /// <summary>
    /// Protocol set whose contents depend on the hardware; the base supports no hardware and hands
    /// back itself, and ProtocolManager keeps these apart from the CommType defaults.
    /// </summary>
    public class VersionedProtocolCollection : ProtocolCollection
    {
        public virtual bool Supports(HardwareIdentifier hardware) => false;
        public virtual ProtocolCollection GetProtocolVersion(HardwareIdentifier hardware) => this;
    }

    /// <summary>
    /// Groups protocol objects for one device ID; nested collections passed in are treated as part
    /// of this one when the ID is set.
    /// </summary>
    public class ProtocolCollection
    {
        protected virtual byte DID { get; set; }
        public virtual IHasProtocols[] AdditionalProtocols { get; } = [];
        public ProtocolCollection(params IHasProtocols[] protocols)
        {
            AdditionalProtocols = protocols;
        }

        public ProtocolCollection(byte DID, params IHasProtocols[] protocols)
        {
            SetDID(DID);
            AdditionalProtocols = protocols;

            // SetDID ran before AdditionalProtocols was assigned, so the nested collections passed
            // in are given the ID here.
            foreach (var protocol in AdditionalProtocols)
            {
                if (protocol is ProtocolCollection collection)
                {
                    collection.SetDID(DID);
                }
            }
        }

        public virtual CommType CommType { get; }

        public void SetDID(byte DID)
        {
            this.DID = DID;
            // Set the Device ID
            var fields = GetType().GetFieldProps<DeviceDID>(BindingFlagsSlim.Instance).Retrieve<DeviceDID>(this);
            foreach (var item in fields)
            {
                item.DID = DID;
            }

            foreach (var item in GetProtocols())
            {
                // The item != this check skips the collection itself, which GetProtocols lists
                // first when it implements IHasProtocols, and so keeps SetDID from calling itself
                // again without end.
                if (item is ProtocolCollection collection && item != this)
                {                    
                    collection.SetDID(DID);
                }
            }

        }

        public IHasProtocols[] GetProtocols()
        {
            // The collection comes first when it implements IHasProtocols, so ProtocolManager's
            // first-match search prefers it; Distinct drops an entry listed twice, e.g. the
            // collection also passed among its own protocols.
            return ((this as IHasProtocols) is not null ? AdditionalProtocols.Prepend((IHasProtocols)this) : AdditionalProtocols).Distinct().ToArray();
        }
    }
    

    /// <summary>
    /// Resolves which registered object serves a device for a requested protocol interface; all
    /// lookups return the first match in registration order.
    /// </summary>
    public sealed class ProtocolManager
    {
        Dictionary<CommType, IHasProtocols[]> protocols { get; }
        List<VersionedProtocolCollection> versionedProtocols { get; } = [];

        public ProtocolManager(params ProtocolCollection[] collections)
        {
            ((IEnumerable<ProtocolCollection>)collections).SplitOnPredicate(p => p is VersionedProtocolCollection, out var foundItems, out var rest);

            // Each non-versioned collection is keyed by its CommType and stored with its flattened
            // protocol list.
            protocols = rest.AsDictionary(p => p.CommType, p => p.GetProtocols());

            versionedProtocols = foundItems.SelectType<VersionedProtocolCollection>().ToList();
        }

        /// <summary>
        /// Collections that serve several devices on one link (HandheldProtocols,
        /// ReleaseTransmitterProtocols) hand out a protocol set per device.
        /// </summary>
        List<ManyDeviceProtocolCollection> manyDeviceProtocols { get; } = [];
        public ProtocolManager(ProtocolCollection[] collections, params ManyDeviceProtocolCollection[] manyDevice) : this(collections)
        {
            manyDeviceProtocols = manyDevice.ToList();
        }

        public bool TryGetProtocol<TProtolInterface>(HardwareIdentifier deviceID, out TProtolInterface Interface)
            where TProtolInterface : IHasProtocols
        {
            Interface = default;

            // Bluetooth sticks are answered from the BLE set first, whatever CommType the
            // identifier reports.
            if (deviceID.DeviceType is DRANOVEXDeviceType.Bluetooth_Stick && protocols.TryGetValue(CommType.BLE, out var BLEprots))
            {
                foreach (var prot in BLEprots)
                {
                    if (prot is TProtolInterface intf)
                    {
                        Interface = intf;
                        return true;
                    }
                }
            }

            // When the BLE step finds nothing, the search runs through versioned collections, then
            // many-device collections that support the device, then the defaults for its CommType.
            if (IsVersionedDevice(deviceID, out Interface))
                return true;

            foreach (var many in manyDeviceProtocols.Where(m => m.Supports(deviceID)))
            {
                if (many.GetProtocols(deviceID) is TProtolInterface intf)
                {
                    Interface = intf;
                    return true;
                }
            }

            if (TryGetDefaultProtocol(deviceID.CommType, out Interface))
                return true;

            Interface = default;
            return false;
        }

        public bool IsVersionedDevice<TProtolInterface>(HardwareIdentifier deviceID, out TProtolInterface Interface)
             where TProtolInterface : IHasProtocols
        {
            Interface = default;

            if (versionedProtocols.Any(v => v.CommType == deviceID.CommType))
            {
                return false;
            }

            // The query is lazy, so Supports and GetProtocolVersion run again in the foreach after
            // the Empty check.
            var versions = versionedProtocols.Where(p => p.Supports(deviceID)).Select(p => p.GetProtocolVersion(deviceID));

            if(versions.Empty()) return false;

            foreach (var version in versions)
            {
                // The first version whose protocol list holds a TProtolInterface wins.
                if (TryGetInterface(version.GetProtocols(), out Interface))
                {
                    return true;
                }
            }
            return false;
        }

        public bool TryGetDefaultProtocol<TProtolInterface>(CommType commtype, out TProtolInterface Interface)
           where TProtolInterface : IHasProtocols
        {
            Interface = default;

            // An unregistered CommType yields false with Interface left at its default.
            if (protocols.TryGetValue(commtype, out var commProtocols))
            {
                return TryGetInterface(commProtocols, out Interface);
            }            
            return false;
        }

        public bool TryGetInterface<TProtolInterface>(IHasProtocols[] protArray, out TProtolInterface Interface)
            where TProtolInterface : IHasProtocols
        {
            Interface = default;

            // Array order decides between several objects that implement the interface.
            foreach (var prot in protArray)
            {
                if (prot is TProtolInterface intf)
                {
                    Interface = intf;
                    return true;
                }
            }
            return false;
        }
    }


}
