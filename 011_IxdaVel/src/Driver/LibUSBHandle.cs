/*
 * Talks to a USB device through LibUsbDotNet on endpoint 1 in both directions, running each
 * blocking read and write on the thread pool. Error codes are translated with interpret(); an
 * exception thrown by that translation becomes the returned failure. Write timeouts scale with
 * message length, and after a first timeout pending input is drained and the write retried once.
 */
using System;
using System.Threading.Tasks;
using LibUsbDotNet;
using LibUsbDotNet.Main;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Driver.Externals;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Driver;


public class LibUSBHandle : CommHandleBase
{
    private readonly UsbDevice _device;
    private readonly UsbEndpointWriter writeEndpoint;
    private readonly UsbEndpointReader readEndpoint;
    /// <summary>
    /// Write timeout budget: a 100-byte message gets 200 ms.
    /// </summary>
    private const int TIMEOUT_MS_PER_BYTE = 2;

    public LibUSBHandle(UsbDevice openedDevice, HardwareIdentifier hardwareIdentifier) : base(hardwareIdentifier)
    {
        _device = openedDevice;
        writeEndpoint = _device.OpenEndpointWriter(WriteEndpointID.Ep01);
        readEndpoint = _device.OpenEndpointReader(ReadEndpointID.Ep01);

        // Clears any pending output on the write endpoint before the first send.
        writeEndpoint.Flush();
    }

    public override bool IsOpen => _device.IsOpen;

    public override  async Task ReadFlush()
    {
        await readEndpoint.ReadFlushAsync(10);
    }

    protected override void disposeAction()
    {
        // The device is closed before the base class runs its own disposal.
        _device.Close();
        base.disposeAction();
    }


    protected override Task<Failable<ByteArray>> read(int cnt, uint TimoutMS)
    {
        return Task.Run(() =>
        {
            byte[] readBuffer = new byte[cnt];
            var res = readEndpoint.Read(readBuffer, 0, cnt, (int)TimoutMS,out int readBytes);
            if ( res != ErrorCode.None)
            {
                CommErrorCode cerr;
                try
                {
                    cerr = res.interpret();
                }
                catch (Exception ex)
                {
                    return new Failable<ByteArray>(ex);
                }
                return new Failable<ByteArray>(new CommInterfaceException(cerr));
            }
            return new Failable<ByteArray>(readBuffer);
        });
    }

    /// <summary>
    /// Drains input with up to 128 reads of 64 bytes at 10 ms each; returns true once a read fails,
    /// meaning nothing is pending, and false if data is still arriving after 128 reads, about 8 KB.
    /// </summary>
    private bool _readFlush()
    {
        var tmpbuf = new byte[64];
        var try_cnt = 0;
        while (readEndpoint.Read(tmpbuf, 10, out _) == ErrorCode.None)
        {
            try_cnt++;
            if (try_cnt >= 128) return false;
        }
        return true;
    }

    protected override Task<Failable<int>> write(ByteArray msg)
    {
        return Task.Run(() =>
        {
            var hadTimed = false;
            int wrote;
            while (true)
            {
                int tOut = TIMEOUT_MS_PER_BYTE * msg.Length; 
                if (ForceWaitForResponse)
                {
                    // ForceWaitForResponse replaces the size-based timeout with one day,
                    // 86,400,000 ms, which still fits in an int.
                    tOut = (int)TimeSpan.FromDays(1).TotalMilliseconds;
                }

                var res = writeEndpoint.Write((byte[])msg, tOut, out wrote);
                if (res == ErrorCode.None)
                {
                    break;
                }
                CommErrorCode cerr;

                try
                {
                    cerr = res.interpret();
                }
                catch (Exception ex)
                {
                    return new Failable<int>(ex);
                }

                // On the first timeout the read side is drained and the same write retried; a
                // second timeout or any other error ends with CommInterfaceException.
                if (cerr == CommErrorCode.Timeout && !hadTimed)
                {
                    _readFlush();
                    hadTimed = true;
                    continue;
                }
                return new Failable<int>(new CommInterfaceException(cerr));
            }
            return new Failable<int>(wrote);
        });
    }
}
