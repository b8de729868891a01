/*
 * Tracks the hardware reported by a driver library and identifies each item through the content
 * services. It publishes Connected and Disconnected events by comparing each new device list with
 * the previous one. Control devices are cached in a list that GetControlDevices reuses while the
 * protocol-type hardware still matches, and every device refresh rebuilds that list.
 * GetConnectedDevices and OnHardwareDevicesChanged both identify each connected item with up to
 * four attempts. Both then hand the list to OnDevicesChanged, which keeps lastConnected as the
 * baseline for the next comparison.
 */
using DallaDex.Configuration.Devices;
using DallaDex.Exceptions;
using IxdaVel;
using IxdaVel.API;
using IxdaVel.Types;
using LanmeDex;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Tracing;
using NorleRo.Types;
using System.Reactive.Subjects;



namespace DallaDex.Classes
{
    public class DeviceRegistration : IDeviceRegistration
    {
        private readonly IContentServices services;
        private readonly IDriverLibrary driver;

        public Predicate<HardwareIdentifier> AllowedDevices { get; set; } = _ => true;


        /// <summary>
        /// Holds the devices identified by the latest GetConnectedDevices call. Each call replaces
        /// the list rather than clearing it.
        /// </summary>
        private List<DRANOVEXDevice> currentlyConnected = new();

        private List<ControlDevice> controlDevices = new();

        /// <summary>
        /// Baseline that the next OnDevicesChanged compares against to decide which devices
        /// appeared or disappeared.
        /// </summary>
        private List<DRANOVEXDevice> lastConnected = new();

        /// <summary>
        /// Each NotifyStatus call pushes one record here, synchronously to current subscribers.
        /// </summary>
        public Subject<DRANOVEXDeviceConnectionStatus> ConnectionEvents { get; } = new();


        public DeviceRegistration(IContentServices services, IDriverLibrary driver)
        {
            this.services = services;
            this.driver = driver;
        }


        public virtual async Task<IReadOnlyList<ControlDevice>> GetControlDevices()
        {
            List<HardwareIdentifier> connectedIdentifiers =
              (await driver.GetConnectedHardware()).Where(d => d.CommType == CommType.Protocol).ToList();

            // This is the fast path. The cache is kept when its count equals the number of
            // protocol-type hardware items and every hardware serial appears among the cached
            // serials. For example, the same two sticks still attached give equal counts and
            // serials, so nothing is re-identified.
            if(controlDevices.Count == connectedIdentifiers.Count)
            {
                var list = connectedIdentifiers.Select(f => f.CommIdentifier.SerialNumber).ToList();
                var deviceList = controlDevices.Select(f => f.CommIdentifier.SerialNumber).ToList();

                if (list.All(deviceList.Contains))
                    return controlDevices;
            }

            using IEventSource trace = Trace.StartEvent("Update Control Devices");

            // A new list is created instead of clearing, so a list returned earlier to a caller is
            // left unchanged.
            controlDevices = new List<ControlDevice>();

            foreach (HardwareIdentifier identifier in connectedIdentifiers)
            {
                Failable<DRANOVEXDevice> device = await services.IdentifyConnectedHardware(identifier, trace);

                // Hardware that fails identification, or identifies as a non-control device, is
                // left out. The cache can then be shorter than the hardware list, and the fast
                // path misses on the next call.
                if (device)
                    if (device.Value is ControlDevice controlDevice)
                        controlDevices.Add(controlDevice);
            }

            return controlDevices;
        }

        public virtual async Task<List<DRANOVEXDevice>> GetConnectedDevices()
        {
            using IEventSource trace = Trace.StartEvent("Connected Device Handler");

            List<HardwareIdentifier> connectedIdentifiers = await driver.GetConnectedHardware();

            currentlyConnected = new();

            foreach (HardwareIdentifier connected in connectedIdentifiers)
            {
                int retries = 0;

                // Allows up to four attempts per item. After the fourth failure retries reaches 4
                // and the loop breaks, with a 20 ms pause after each of the first three failures.
                // An item that never identifies is dropped from the list.
                while (true)
                {
                    retries++;

                    var device = await services.IdentifyConnectedHardware(connected, trace);
                    if (device.Success)
                    {
                        currentlyConnected.Add(device);
                        break;
                    }

                    if (retries > 3) break;

                    await Task.Delay(20);
                }
            }

            controlDevices = currentlyConnected.SelectType<ControlDevice>().ToList();

            OnDevicesChanged(currentlyConnected);

            return currentlyConnected;
        }

        public virtual async Task OnHardwareDevicesChanged()
        {
            List<HardwareIdentifier> connectedIdentifiers = await driver.GetConnectedHardware();

            using IEventSource trace = Trace.StartEvent("Device Changed handler");

            // Unlike GetConnectedDevices, this leaves currentlyConnected untouched. It only
            // updates the control cache and the baseline through OnDevicesChanged.
            List<DRANOVEXDevice> deviceList = new();

            foreach (HardwareIdentifier connected in connectedIdentifiers)
            {
                int retries = 0;

                while (true)
                {
                    retries++;

                    var device = await services.IdentifyConnectedHardware(connected, trace);
                    if (device.Success)
                    {
                        deviceList.Add(device);
                        break;
                    }

                    if (retries > 3) break;

                    await Task.Delay(20);
                }
            }

            
            OnDevicesChanged(deviceList);
        }

        protected virtual void OnDevicesChanged(List<DRANOVEXDevice> devices)
        {
            // A device that carries a remote stick contributes that stick instead of itself. This
            // keeps the stick in the control cache while a device is reached through it.
            IEnumerable<ControlDevice> controls = devices
                .Select(dev => dev is IHasRemoteStick stick ? stick.RemoteStick : dev)
                .SelectType<ControlDevice>();

            controlDevices = controls.ToList();

            IEnumerable<DRANOVEXDevice> removed = lastConnected.ApplyFilter(devices);
            IEnumerable<DRANOVEXDevice> connected = devices.ApplyFilter(lastConnected);
            
            // Disconnections are reported before connections, so a subscriber sees a replaced
            // device leave before its successor arrives.
            removed.ForEach(d => 
                NotifyStatus(d, DeviceStatus.Disconnected));

            connected.ForEach(d => 
                NotifyStatus(d, DeviceStatus.Connected));

            // The caller's list becomes the baseline by reference. When called from
            // GetConnectedDevices it is the same object as currentlyConnected.
            lastConnected = devices;
        }

        public void NotifyStatus(DRANOVEXDevice device, DeviceStatus status)
        {
            Log.Debug($"{device} -> {status}");

            ConnectionEvents.OnNext(new(device, status));
        }
    }
}
