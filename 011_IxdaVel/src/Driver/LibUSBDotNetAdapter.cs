/*
 * Opens and enumerates USB devices through LibUsbDotNet. A device is found first by vendor ID,
 * product ID and serial number, and if that fails, by going through all registered devices and
 * matching vendor ID, product ID and product string. Scan and getDeviceConfigString open devices
 * only long enough to read their descriptors, then close them. USBCommErrorExtensions maps the two
 * handled library error codes to comm error codes.
 */
using LibUsbDotNet;
using LibUsbDotNet.Main;
using System;
using System.Collections.Generic;
using System.Text;
using IxdaVel.Communication.ErrorHandling;
using NorleRo.Classes;
using NorleRo.Logging;
using NorleRo.Types;

namespace IxdaVel.Driver
{
    public class LibUSBDotNetAdapter : ICommDriver
    {
        public CommType CommType => CommType.USB;

        public Failable<ICommHandle> OpenCommunication(CommIdentifier identifier)
        {
            // If the serial-number lookup fails, the product-string match is tried; if both fail,
            // the result is DeviceNotFound.
            if (TryOpen(identifier, out var device)
             || TryOpenWithProductString(identifier, out device))
                return new LibUSBHandle(device, new HardwareIdentifier(DeviceIdentifier.UNDEFINED, identifier));
            else
                return new CommInterfaceException(CommErrorCode.DeviceNotFound);
        }

        private static bool TryOpenWithProductString(CommIdentifier identifer, out UsbDevice found)
            => TryOpen(identifer, info => info.ProductString == identifer.ProductString, out found);

        private static bool TryOpen(CommIdentifier identifer, Predicate<LibUsbDotNet.Info.UsbDeviceInfo> match, out UsbDevice found)
        {
            // Each registered device is opened before it is checked, and devices that fail to open
            // are skipped.
            foreach (UsbRegistry dev in UsbDevice.AllDevices)
                if (dev.Open(out var device))
                    if (dev.Vid == identifer.VendorID && dev.Pid == identifer.ProductID && match(device.Info))
                    {
                        found = device;
                        return true;
                    }
                    else
                        device.Close();
            found = null;
            return false;
        }

        private static bool TryOpen(CommIdentifier identifier, out UsbDevice device)
        {
            // The finder matches vendor ID, product ID and serial number together.
            var finder = new UsbDeviceFinder((int)identifier.VendorID, (int)identifier.ProductID, identifier.SerialNumber);
            device = UsbDevice.OpenUsbDevice(finder);
            return device != null;
        }

        public List<CommIdentifier> Scan()
        {
            var list = new List<CommIdentifier>();
            foreach (UsbRegistry dev in UsbDevice.AllDevices)
                if (dev.Open(out var device))
                {
                    list.Add(new CommIdentifier()
                    {
                        CommType = CommType.USB,
                        VendorID = (uint)dev.Vid,
                        ProductID = (uint)dev.Pid,
                        ProductString = device.Info.ProductString,
                        SerialNumber = device.Info.SerialString,
                    });
                    // Each device is closed once its descriptor strings have been copied.
                    device.Close();
                }

            return list;
        }

        public StringBuilder getDeviceConfigString(CommIdentifier identifier)
        {
            StringBuilder sb = new StringBuilder();
            
            var finder = new UsbDeviceFinder((int)identifier.VendorID, (int)identifier.ProductID, identifier.SerialNumber);
            // The device is looked up the same way as in TryOpen. A device that can't be found or
            // opened leaves the text empty.
            var device = UsbDevice.OpenUsbDevice(finder);
            if (device == null)
                return sb;

            // The text is built top down: device info, then each config, its interfaces and each
            // interface's endpoints.
            sb.AppendLine(device.Info.ToString());
            for (int i = 0; i < device.Configs.Count; i++)
            {
                var config = device.Configs[i];
                sb.AppendLine(config.ToString());

                var interfaceInfoList = config.InterfaceInfoList;
                for (int j = 0; j < interfaceInfoList.Count; j++)
                {
                    var interfaceInfo = interfaceInfoList[j];
                    sb.AppendLine(interfaceInfo.ToString());

                    var endpointInfoList = interfaceInfo.EndpointInfoList;
                    for (int k = 0; k < endpointInfoList.Count; k++)
                    {
                        var endpointInfo = endpointInfoList[k];
                        sb.AppendLine(endpointInfo.ToString());
                    }
                }
            }

            device.Close();
            return sb;
        }
    }

    public static class USBCommErrorExtensions
    {
        public static CommErrorCode interpret(this ErrorCode code)
        {
            switch (code)
            {
                case ErrorCode.IoTimedOut: return CommErrorCode.Timeout;
                case ErrorCode.IoNoDevice: return CommErrorCode.DeviceOffline;
                // Any code other than these two throws instead of returning a value.
                default: throw new CommInterfaceException(CommErrorCode.UnknownError, $"Unhandled Exception {code}");
            }
        }

    }
}
