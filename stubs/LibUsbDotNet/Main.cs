// Stand-in for LibUsbDotNet (namespace LibUsbDotNet.Main): device registry entries, the device
// finder, endpoint IDs and error codes. Plain stand-in: a registry entry opens nothing.
namespace LibUsbDotNet.Main
{
    public class UsbRegistry
    {
        public int Vid { get; }
        public int Pid { get; }

        /// <summary> Opens the registered device; no device is attached, so this always fails. </summary>
        public bool Open(out UsbDevice usbDevice)
        {
            usbDevice = null;
            return false;
        }
    }

    public class UsbDeviceFinder
    {
        public int Vid { get; }
        public int Pid { get; }
        public string SerialNumber { get; }

        public UsbDeviceFinder(int vid, int pid, string serialNumber)
        {
            Vid = vid;
            Pid = pid;
            SerialNumber = serialNumber;
        }
    }

    public enum WriteEndpointID : byte
    {
        Ep01 = 0x01,
    }

    public enum ReadEndpointID : byte
    {
        Ep01 = 0x81,
    }

    /// <summary>
    /// Transfer results. The values are those 011's Driver/Externals/LibUSBDotNetAdapter.cs casts
    /// (-16371 a timeout, -16367 no device).
    /// </summary>
    public enum ErrorCode
    {
        None = 0,
        IoTimedOut = -16371,
        IoNoDevice = -16367,
    }
}
