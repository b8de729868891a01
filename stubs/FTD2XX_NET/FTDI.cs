// Stand-in for FTD2XX_NET (FTD2XX_NET.FTDI, the .NET wrapper of FTDI's D2XX driver): FTDI USB-serial
// devices. Plain stand-in: it opens nothing and no device is attached, so the device count is 0,
// every open fails with FT_DEVICE_NOT_FOUND and every transfer with FT_DEVICE_NOT_OPENED.
namespace FTD2XX_NET
{
    public class FTDI
    {
        /// <summary> D2XX status codes (values as in the D2XX API). </summary>
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_DEVICE_NOT_FOUND = 2,
            FT_DEVICE_NOT_OPENED = 3,
            FT_IO_ERROR = 4,
            FT_FAILED_TO_WRITE_DEVICE = 10,
            FT_OTHER_ERROR = 17,
        }

        public class FT_DATA_BITS
        {
            public const byte FT_BITS_8 = 8;
        }

        public class FT_STOP_BITS
        {
            public const byte FT_STOP_BITS_1 = 0;
        }

        public class FT_PARITY
        {
            public const byte FT_PARITY_NONE = 0;
        }

        public class FT_DEVICE_INFO_NODE
        {
            public uint ID;
            public string SerialNumber;
            public string Description;
        }

        public bool IsOpen { get; private set; }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = 0;
            return FT_STATUS.FT_OK;
        }

        /// <summary> Fills the list with the attached devices: there are none, so it stays as given. </summary>
        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist) => FT_STATUS.FT_OK;

        public FT_STATUS OpenBySerialNumber(string serialnumber) => FT_STATUS.FT_DEVICE_NOT_FOUND;

        public FT_STATUS OpenByIndex(uint index) => FT_STATUS.FT_DEVICE_NOT_FOUND;

        public FT_STATUS OpenByDescription(string description) => FT_STATUS.FT_DEVICE_NOT_FOUND;

        public FT_STATUS Close()
        {
            IsOpen = false;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBaudRate(uint BaudRate) => FT_STATUS.FT_DEVICE_NOT_OPENED;

        public FT_STATUS SetDataCharacteristics(byte DataBits, byte StopBits, byte Parity) => FT_STATUS.FT_DEVICE_NOT_OPENED;

        public FT_STATUS SetTimeouts(uint ReadTimeout, uint WriteTimeout) => FT_STATUS.FT_DEVICE_NOT_OPENED;

        public FT_STATUS Purge(uint purgemask) => FT_STATUS.FT_DEVICE_NOT_OPENED;

        public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
        {
            RxQueue = 0;
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        }
    }
}
