// Stand-in for LibUsbDotNet (LibUsbDotNet.UsbEndpointReader / UsbEndpointWriter): the read and write
// endpoints of an open USB device. Plain stand-in: no device is attached, so every transfer reports
// ErrorCode.IoNoDevice and moves no bytes.
using System.Threading.Tasks;
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
    public class UsbEndpointReader
    {
        public ErrorCode Read(byte[] buffer, int offset, int count, int timeout, out int transferLength)
        {
            transferLength = 0;
            return ErrorCode.IoNoDevice;
        }

        public ErrorCode Read(byte[] buffer, int timeout, out int transferLength)
            => Read(buffer, 0, buffer.Length, timeout, out transferLength);

        public Task<ErrorCode> ReadFlushAsync(int timeout) => Task.FromResult(ErrorCode.IoNoDevice);
    }

    public class UsbEndpointWriter
    {
        public ErrorCode Write(byte[] buffer, int timeout, out int transferLength)
        {
            transferLength = 0;
            return ErrorCode.IoNoDevice;
        }

        public bool Flush() => false;
    }
}
