// Stand-in for LibUsbDotNet (LibUsbDotNet.UsbDevice): USB device access through libusb/WinUSB.
// Plain stand-in: it opens nothing; no device is ever attached, so AllDevices is empty and
// OpenUsbDevice finds nothing.
using System.Collections.Generic;
using LibUsbDotNet.Info;
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
    public class UsbDevice
    {
        /// <summary> The registered USB devices: none are attached. </summary>
        public static List<UsbRegistry> AllDevices => new List<UsbRegistry>();

        /// <summary> Opens the first device the finder matches; null when none does (always, here). </summary>
        public static UsbDevice OpenUsbDevice(UsbDeviceFinder finder) => null;

        public UsbDeviceInfo Info { get; } = new UsbDeviceInfo();

        public List<UsbConfigInfo> Configs { get; } = new List<UsbConfigInfo>();

        public bool IsOpen { get; private set; }

        public bool Close()
        {
            IsOpen = false;
            return true;
        }

        public UsbEndpointWriter OpenEndpointWriter(WriteEndpointID endpointID) => new UsbEndpointWriter();

        public UsbEndpointReader OpenEndpointReader(ReadEndpointID endpointID) => new UsbEndpointReader();
    }
}
