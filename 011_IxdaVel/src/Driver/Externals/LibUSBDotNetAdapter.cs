/*
 * Scans and opens USB devices through LibUsbDotNet and maps two LibUsb error codes to the
 * program's communication errors. Scan opens each registered device just long enough to read its
 * vendor and product IDs and its strings, then closes it again. OpenCommunication first asks
 * LibUsb for a device with the exact vendor ID, product ID and serial number. If that fails, it
 * walks all devices for one with the same IDs and product string. The device that is found stays
 * open and passes to the returned LibUSBHandle.
 */
using LibUsbDotNet;
using LibUsbDotNet.Main;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Driver.Classes;
using NorleRo.Classes;

using NorleRo.Linq;
using NorleRo.Types;

namespace IxdaVel.Driver.Externals;

    public static class USBCommErrorExtensions
    {
        /// <summary>
        /// Only IoTimedOut and IoNoDevice are translated. Any other code throws a
        /// CommInterfaceException with UnknownError instead of returning a value.
        /// </summary>
        public static CommErrorCode interpret(this ErrorCode code) => code switch
        {
            ErrorCode.IoTimedOut => CommErrorCode.Timeout,
            ErrorCode.IoNoDevice => CommErrorCode.DeviceOffline,
            _ => throw new CommInterfaceException(CommErrorCode.UnknownError, $"Unhandled Exception {code}")
        };
    }

    public class LibUSBDotNetAdapter : ICommDriver
    {
        public CommType CommType => CommType.USB;

        public Failable<ICommHandle> OpenCommunication(CommIdentifier identifier)
        {
            // The serial-number lookup runs first. The product-string scan runs only when it finds
            // nothing, and DeviceNotFound is returned when both fail.
            if (TryOpen(identifier, out var device) || TryOpenWithProductString(identifier, out device))
            {
                return new LibUSBHandle(device, new HardwareIdentifier(DeviceIdentifier.UNDEFINED, identifier));
            }

            return new CommInterfaceException(CommErrorCode.DeviceNotFound);
        }

        /// <summary>
        /// Ignores the serial number and matches vendor ID, product ID and product string.
        /// </summary>
        private static bool TryOpenWithProductString(CommIdentifier identifer, out UsbDevice found) => TryOpen(identifer, match: info => info.ProductString == identifer.ProductString, out found);

        /// <summary>
        /// Each registry entry is opened so its info can be read. The first match is returned still
        /// open and every non-match is closed. Entries that fail to open are skipped, and when
        /// nothing matches the result is false with a null device.
        /// </summary>
        private static bool TryOpen(CommIdentifier identifer, Predicate<LibUsbDotNet.Info.UsbDeviceInfo> match, out UsbDevice found)
        {
            Func<UsbRegistry, bool> HasSameProduct = reg => identifer.VendorID == reg.Vid && identifer.ProductID == reg.Pid;

            foreach (var reg in UsbDevice.AllDevices)
            {
                if (reg.Open(out var openDev))
                {
                    if (HasSameProduct(reg) && match(openDev.Info))
                    {
                        found = openDev;
                        return true;
                    }

                    else openDev.Close();
                }
            }

            found = null!;
            return false;
        }

        private static bool TryOpen(CommIdentifier identifier, out UsbDevice device)
        {
            // Vendor ID, product ID and serial number must all match for the finder to succeed.
            UsbDeviceFinder devFinder = new UsbDeviceFinder((int)identifier.VendorID, (int)identifier.ProductID, identifier.SerialNumber);
            device = UsbDevice.OpenUsbDevice(devFinder);

            return device != null;
        }

        /// <summary>
        /// Devices that cannot be opened are left out. Missing product or serial strings become
        /// empty strings.
        /// </summary>
        public List<CommIdentifier> Scan()
        {
            var devices = new List<CommIdentifier>();

            foreach (UsbRegistry usbRegistry in UsbDevice.AllDevices)
            {
                if (usbRegistry.Open(out var openUsbDev))
                {
                    devices.Add(new CommIdentifier()
                    {
                        CommType = CommType.USB,
                        VendorID = (uint)usbRegistry.Vid,
                        ProductID = (uint)usbRegistry.Pid,
                        ProductString = openUsbDev.Info.ProductString ?? "",
                        SerialNumber = openUsbDev.Info.SerialString ?? ""
                    });

                    // Closed right after reading, so OpenCommunication has to open the device
                    // again.
                    openUsbDev.Close();
                }
            }

            return devices;
        }
    }
