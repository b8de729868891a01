// Stand-in for LibUsbDotNet (namespace LibUsbDotNet.Info): the descriptors of an open USB device.
// Plain stand-in: no device is attached, so the descriptors are empty.
using System.Collections.Generic;

namespace LibUsbDotNet.Info
{
    public class UsbDeviceInfo
    {
        public string ProductString { get; } = "";
        public string SerialString { get; } = "";
    }

    public class UsbConfigInfo
    {
        public List<UsbInterfaceInfo> InterfaceInfoList { get; } = new List<UsbInterfaceInfo>();
    }

    public class UsbInterfaceInfo
    {
        public List<UsbEndpointInfo> EndpointInfoList { get; } = new List<UsbEndpointInfo>();
    }

    public class UsbEndpointInfo
    {
    }
}
