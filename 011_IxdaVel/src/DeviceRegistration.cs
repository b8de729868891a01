/*
 * Maps hardware identifiers to the dispatcher that carries their traffic, and recognises supported
 * products during scans. Three shared ParallelDispatchers wrap one vendor-USB adapter and two
 * FTDIAdapters set to different baud rates. An interface that hosts several devices gets one
 * wrapping dispatcher in ManyToOneDispatcher, keyed by CommIdentifier. IsSynenexDevice registers
 * Bluetooth-stick and RF-adapter entries when it recognises them, and GetDispatcher registers
 * vendor-USB RF movers on their first request. A scan must therefore have seen an adapter before
 * GetDispatcher can route the devices behind it there.
 */
using System;
using System.Collections.Generic;
using IxdaVel.Communication;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Configuration.Devices;
using IxdaVel.Driver;
using IxdaVel.Driver.CommDispatcher;
using IxdaVel.Types;
using SelreTra.Protocol.Types;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Types;

namespace IxdaVel
{
    /// <summary>
    /// Device Specific Comm Handling. Thinkable stuff is to be in here.
    /// </summary>
    static class DeviceRegistration
    {
        static ICommDispatcher USBDispatcher = new ParallelDispatcher(new LibUSBDotNetAdapter());
        static ICommDispatcher FTDIDispatcher_RF = new ParallelDispatcher(new FTDIAdapter() { BAUDRATE = 115200 });
        static ICommDispatcher FTDIDispatcher_BLE = new ParallelDispatcher(new FTDIAdapter() { BAUDRATE = 750000 });

        /// <summary>
        /// Keyed by CommIdentifier so that all devices on one physical interface share a single
        /// wrapper.
        /// </summary>
        static Dictionary<CommIdentifier, ICommDispatcher> ManyToOneDispatcher = new Dictionary<CommIdentifier, ICommDispatcher>();
        public static ICommDispatcher GetDispatcher(HardwareIdentifier id)
        {
            // Tests the transport type of the underlying CommIdentifier, not the device's own
            // CommType. Debug handles get a new dispatcher on every call.
            if (id.CommIdentifier.CommType == CommType.DEBUG) return new Driver.CommHandles.DebugDispatcher();
            // M2O	Mover to One; More than one device on one interface
            if (id.CommType == CommType.RFIDMover || id.CommType == CommType.RFIDReader)
            {
                // Mover KVAP Dongle:
                if (ManyToOneDispatcher.TryGetValue(id.CommIdentifier, out var existingDispatcher)) return existingDispatcher;

                // Only an RF mover on vendor USB creates an entry here. An RFIDReader without an
                // existing entry falls through to the shared USBDispatcher.
                if (id.CommIdentifier.CommType == CommType.VendorUsb && id.CommType == CommType.RFIDMover)
                {
                    ManyToOneDispatcher.Add(id.CommIdentifier, new RFMagnetDispatcher(USBDispatcher));
                    return ManyToOneDispatcher[id.CommIdentifier];
                }
            }
            // Adapter FTDI - BLE
            else if (id.CommType == CommType.FTDI)
            {
                if (id.DeviceType == DRANOVEXDeviceType.Bluetooth_Stick) return FTDIDispatcher_BLE;
                // An unrecognised FTDI device type throws instead of falling back to USB.
                if (id.DeviceType == DRANOVEXDeviceType.RF_ADAPTER) return FTDIDispatcher_RF;
                else throw new NotSupportedException($"{id.DeviceType}: not a valid FTDI Handle");
            }
            // Devices behind a BLE stick or RF adapter go through the dispatcher registered for
            // that adapter's interface.
            else if (ManyToOneDispatcher.ContainsKey(id.CommIdentifier)) return getAdapterDispatcher(id);
            // Vendor USB
            return USBDispatcher;

        }
        static ICommDispatcher getAdapterDispatcher(HardwareIdentifier id)
        {
            return ManyToOneDispatcher[id.CommIdentifier];
        }
        public static Failable<HardwareIdentifier> IsSynenexDevice(CommIdentifier commID)
        {
            // Unrecognised products come back as a failed result rather than an exception, so the
            // scan loop can test the result directly.
            if (!DRANOVEXProductID.TryIdentifyDevice(commID, out var deviceType)) return new DeviceDriverException($"{commID.ProductString} ({commID.CommType}) not recognized");

            // The ContainsKey guards let repeated scans of the same stick or adapter keep their
            // first wrapper instead of failing on a duplicate key.
            if (deviceType == DRANOVEXDeviceType.Bluetooth_Stick && !ManyToOneDispatcher.ContainsKey(commID)) ManyToOneDispatcher.Add(commID, new BluetoothDispatcher(FTDIDispatcher_BLE));
            else if (deviceType == DRANOVEXDeviceType.RF_ADAPTER && !ManyToOneDispatcher.ContainsKey(commID)) ManyToOneDispatcher.Add(commID, new RFMagnetDispatcher(FTDIDispatcher_RF));

            return new HardwareIdentifier(commID.ProductID, deviceType, commID.CommType, commID);
        }
    }
}
