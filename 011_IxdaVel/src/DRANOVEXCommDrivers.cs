/*
 * Keeps a running picture of attached hardware by polling every comm driver and comparing the
 * result with the previous scan. ScanForDevices subscribes once to the USB watcher and starts a
 * repeating timer that calls it again, then scans at once. Watcher events and timer ticks both end
 * up in onDeviceChanged. Each scan splits identifiers into recognised devices and unrecognised
 * FTDI-type ports. Devices are broadcast as Connected or Disconnected relative to lastSeenDevices.
 * Ports are handed to the observable port list as a whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using IxdaVel.Communication;
using IxdaVel.Configuration.Devices;
using IxdaVel.Driver;
using IxdaVel.Types;

using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Tracing;
using NorleRo.Types;

namespace IxdaVel
{
    static class DRANOVEXCommDrivers
    {
        /// <summary>
        /// Backs DetectedCommPorts and receives the full port list of each scan through
        /// UpdateSource.
        /// </summary>
        static ObservableListSource<CommPort> unknownCommPorts = new ObservableListSource<CommPort>();
        static System.Timers.Timer ManualRescanTimer;
        /// <summary>
        /// The value is in milliseconds, since System.Timers.Timer takes its interval that way:
        /// 300_000 ms is five minutes.
        /// </summary>
        const int ManualRescanPeriod = 300_000; // 5 Minutes

        static ICommDriver[] drivers = new ICommDriver[] { new LibUSBDotNetAdapter() , new FTDIAdapter() };
        static IUSBWatcher usbWatcher = Win32USBWatcher.Instance;
        static bool subscribedToWatcher = false;
        private static HashSet<uint> notSupportedProductIDs = new HashSet<uint>();
        static List<HardwareIdentifier> lastSeenDevices = new List<HardwareIdentifier>();

        public static IObservableList<CommPort> DetectedCommPorts => unknownCommPorts;

        public static void ScanForDevices()
        {
            // The guard makes subscription and timer creation happen once, so later calls,
            // including the timer's own, only rescan.
            if (!subscribedToWatcher)
            {
                usbWatcher.DeviceChangedEvent += onDeviceChanged;
                subscribedToWatcher = true;
                ManualRescanTimer = new System.Timers.Timer(ManualRescanPeriod);
                ManualRescanTimer.AutoReset = true;
                ManualRescanTimer.Elapsed += (ss, ee) => ScanForDevices();
                ManualRescanTimer.Start();
            }
            onDeviceChanged(null, new EventArgs());
        }
        //INFO: Triggered also when vessel get's disconnected
        static void onDeviceChanged(object sender, EventArgs e)
        {
            List<HardwareIdentifier> devices = new List<HardwareIdentifier>();
            List<CommPort> commPorts = new List<CommPort>();
            foreach(var driver in drivers)
            {
                foreach(var commIdentifier in driver.Scan())
                {
                    // IdentifyDevice is very general; but can only determine:
                    // 1. USB connected DRANOVEX hardware (not device specific!)
                    // 2. FTDI Handles
                    var id = DeviceRegistration.IsSynenexDevice(commIdentifier);
                    // First entry that needs to be broadcasted..
                    if (id) devices.Add(id);
                    // COM Ports
                    else if(commIdentifier.CommType == CommType.FTDI)
                    {
                        commPorts.Add(new CommPort(commIdentifier));
                    }
                }
            }

            // Both queries read lastSeenDevices when they are enumerated, so they must run before
            // that field is reassigned below. Example: previous {A, B} and current {B, C}
            // broadcasts C as Connected and A as Disconnected.
            var newDevices = devices.Where(id => !lastSeenDevices.Contains(id)); // Those did not exist before..
            var deadDevices = lastSeenDevices.Where(id => !devices.Contains(id));   // Those are not present anymore
            newDevices.ForEach(id => id.BroadCastStatus(Types.DeviceStatus.Connected));
            deadDevices.ForEach(id => id.BroadCastStatus(Types.DeviceStatus.Disconnected));

            unknownCommPorts.UpdateSource(commPorts);
            lastSeenDevices = devices;

        }

        /// <summary>
        /// Returns the first registered driver with a matching CommType, or null if none matches.
        /// </summary>
        public static ICommDriver getInterface(CommType type)
        {
            foreach (var driver in drivers)
            {
                if (driver.CommType == type) return driver;
            }
            return null;
        }
    }
}
