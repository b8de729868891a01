/*
 * Tracks connected devices from the registration's connection events and lets a caller start a
 * connection, then wait for the resulting device. The constructor subscribes twice. The first
 * subscription keeps a concurrent map of connected devices current. The second builds a filtered
 * stream of newly connected devices that ConnectIdentifier listens to. ConnectIdentifier
 * subscribes before calling Connect, so devices reported during the connect call are not missed.
 */
using System.Collections.Concurrent;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Types;
using LanmeDex;
using DallaDex.Devices;
using NorleRo.Extensions;
using IxdaVel.Types;
using DallaDex.FileIO;
using NorleRo.Generics;
using System.Reactive.Linq;
using NorleRo.Threading;

namespace DallaDex.Configuration
{
    public class DeviceRegistrationListener
    {
        public bool IsConnected(IDeviceIdentifier id, out DRANOVEXDevice device) => currentlyConnected.TryGetValue(id, out device);
        /// <summary>
        /// Each device is both key and value. A Connected event adds or refreshes the entry, and a
        /// Disconnected event removes it.
        /// </summary>
        IDictionary<IDeviceIdentifier, DRANOVEXDevice> currentlyConnected = new ConcurrentDictionary<IDeviceIdentifier, DRANOVEXDevice>();
        DeviceRegistration deviceRegistration => Services.DeviceRegistration;
        public SearchPredicate<IDeviceIdentifier> ConnectedPredicate { get; init; } = DeviceFinder.SpecificDevice;

        public TimeSpan Timeout { get; init; } = TimeSpan.FromSeconds(2);
        public bool SingleAwaiter { get; init; } = true;


        public DeviceRegistrationListener()
        {
            deviceRegistration.ConnectionEvents.Subscribe(ev =>
            {
                if(ev.Status == DeviceStatus.Connected)currentlyConnected.AddOrUpdate(ev.Device, ev.Device);
                else if(ev.Status == DeviceStatus.Disconnected)currentlyConnected.TryRemove(ev.Device);

            });
            connectedDevices = deviceRegistration.ConnectionEvents.Where(status => status.Status == DeviceStatus.Connected).Select(status=>status.Device);
        }
        IObservable<DRANOVEXDevice> connectedDevices;

        //wait for connection state here.
        public async Task<Failable<DRANOVEXDevice>> ConnectIdentifier(Communication.IConnectComm connectComm, ControlDevice controlDevice, IDeviceIdentifier identifier)
        {
            List<DRANOVEXDevice> devices = new List<DRANOVEXDevice>();
           // The list is locked because the event callback can add to it while the polling loop
           // below reads it.
           IDisposable listener= connectedDevices.Subscribe(dev => { lock (devices) devices.Add(dev); });

            var connectResult = await connectComm.Connect(controlDevice, identifier);
            // A failed connect returns its exception at once, after unsubscribing, without
            // waiting.
            if(connectResult.Failed) { listener.Dispose(); return (Failable<DRANOVEXDevice>)connectResult.Exception; }
            bool keepWaiting = true;
            // Once Timeout has passed (two seconds by default), the timer clears keepWaiting,
            // which ends the polling loop even when nothing matched.
            Timers.Run(Timeout,()=>keepWaiting=false);
            

            Optional<DRANOVEXDevice> found = new();
            await Task.Run(() =>
            {
                int index = 0;
                // Advances index past non-matching devices. A match shares the control device's
                // comm identifier but has a different ID. Example: a control device with ID 1 on
                // comm X, with arrivals [ID 1 on X, ID 5 on X], skips the first and returns ID 5.
                while (!found.HasValue & keepWaiting)
                {
                    lock (devices)
                    if(index<devices.Count)
                    {
                        DRANOVEXDevice d = devices[index];
                        if (d == null)
                            continue;
                        if (d.HardwareID.CommIdentifier.Equals(controlDevice.HardwareID.CommIdentifier) && d.ID != controlDevice.ID)
                        {
                            found.Value = d;
                        }
                        else index++;
                    }
                }
            });
            // Unsubscribing here, on both the found and timeout paths, stops further devices from
            // being added to the list.
            listener.Dispose();
            return found.HasValue
                ? (Failable<DRANOVEXDevice>)found.Value
                : (Failable<DRANOVEXDevice>)new TimeoutException("No " + identifier.FriendlyName() + " has connected.");
        }
    }

    public static class SearchPredicateExtensions
    {
        /// <summary>
        /// Binds the search value so the two-argument predicate works where a one-argument
        /// Predicate is expected.
        /// </summary>
        public static Predicate<TType> AsPredicate<TType>(this SearchPredicate<TType> self, TType search)
            => new Predicate<TType>(dev => self.Invoke(dev, search));
    }


    public static class DeviceFinder
    {
        public static SearchPredicate<IDeviceIdentifier> SpecificDevice { get; } =
                                (listed, search) => listed.ID == search.ID;
        
        /// <summary>
        /// Uses the most specific match the search identifier allows: exact ID first, then device
        /// type, then only comm type.
        /// </summary>
        public static SearchPredicate<IDeviceIdentifier> AllowWildcars { get; } = (listed, search) =>
        {
            if (search.IsSpecificDevice()) return listed.ID == search.ID; //for connecting specific device
            if (search.IsSpecificDeviceType()) return listed.DeviceType == search.DeviceType; //for welcoming a device {CommId, specific type}
            return listed.CommType == search.CommType; // for welcoming a device {CommId, *}
        };
    }
}
