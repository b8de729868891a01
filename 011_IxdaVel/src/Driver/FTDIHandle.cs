using System.Linq;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.Types;
using FTD2XX_NET;
using IxdaVel.Communication.ErrorHandling;
using System;

namespace IxdaVel.Driver;

/// <summary>
/// FTDI Communication platform implementation.
/// </summary>
public class FTDIHandle : CommHandleBase
{
    private readonly FTDI driver;

    public override bool IsOpen => driver != null && driver.IsOpen;

    public FTDIHandle(ref FTDI driver, HardwareIdentifier device) : base(device)
    {
        this.driver = driver;
    }

    /// <summary> Clear the RX buffer </summary>
    public override Task ReadFlush()
    {
        // Purges both the receive and transmit buffers. The flags 0x1 and 0x2 are the FTD2XX
        // receive and transmit purge masks.
        return Task.Run(() => driver.Purge((uint)(0x1 | 0x2)));
    }

    protected override void disposeAction() => CloseConnection();


    /// <summary> Clear the buffers and then close the FTDI device driver.</summary>
    public void CloseConnection()
    {
        // The purge runs as a task that is not awaited, so it may still be pending when the driver
        // is closed.
        ReadFlush();
        driver.Close();
    }

    /// <summary>
    /// Will Request to read the given amount of bytes from the input buffer, if any data persists
    /// </summary>
    public async Task<Failable<ByteArray>> ReadFullBuffer()
    {
        uint cnt = 0;
        driver.GetRxBytesAvailable(ref cnt);

        // Requests exactly the number of bytes currently queued. A timeout below 100 ms means the
        // per-byte default applies.
        return cnt > 0 
            ? await Receive((int)cnt, TimeoutMS: 0) 
            : new ByteArray();
    }

    protected override Task<Failable<ByteArray>> read(int cnt, uint TimoutMS)
    {
        return Task.Run(() => {
            // FTDI class will throw if buffer != exact data length during read,
            // otherwise return error in status. 
            // Buffer is overallocated because of this and can then not be used without Take(read)
            // Those will try to read exactly the requested amount. If data is missing, there will be timeouts due to invalid cnt => mitigated.

            uint out_read = 0;
            // The buffer is 10 bytes larger than requested, so only the bytes actually read are
            // returned.
            byte[] buffer = new byte[cnt + 10];

            // The read timeout is set before every read. A write timeout of 0 is passed together
            // with it.
            driver.SetTimeouts(TimoutMS, 0);

            var res = driver.Read(buffer, (uint)(cnt), ref out_read);

            if(res is not FTDI.FT_STATUS.FT_OK)
            {
                // A generic error from a handle that is now closed is reported as an I/O fault.
                if(res is FTDI.FT_STATUS.FT_OTHER_ERROR && !IsOpen) res = FTDI.FT_STATUS.FT_IO_ERROR;
                return (Failable<ByteArray>)new CommInterfaceException(FTDICodeInterpreter(res));
            }

            // A successful status with zero bytes read means the timeout expired.
            if (out_read == 0) return (Failable<ByteArray>)new CommInterfaceException(CommErrorCode.Timeout);
            return (Failable<ByteArray>) buffer.Take((int)out_read).ToByteArray();
        });
    }

    protected override Task<Failable<int>> write(ByteArray msg)
    {
        return Task.Run<Failable<int>>(() => {
            uint written = 0;
            var res = driver.Write(msg, msg.Length, ref written);
            if(res is not FTDI.FT_STATUS.FT_OK)
                if(written == 0) return (Failable<int>) new ResponseCodeException((byte)IxdaVel.Driver.ResponseCodes.ERROR_LOST_REQUEST, ConnectedDevice);
                else return  (Failable<int>) new  CommInterfaceException(FTDICodeInterpreter(res)) ;
            return (int)written;
        });
    }

    static CommErrorCode FTDICodeInterpreter(FTDI.FT_STATUS code)
    {
        switch (code)
        {
            case FTDI.FT_STATUS.FT_DEVICE_NOT_FOUND:       return CommErrorCode.DeviceNotFound;
            case FTDI.FT_STATUS.FT_DEVICE_NOT_OPENED:      return CommErrorCode.DeviceOffline;
            case FTDI.FT_STATUS.FT_IO_ERROR:               return CommErrorCode.TransmissionFault;
            case FTDI.FT_STATUS.FT_FAILED_TO_WRITE_DEVICE: return CommErrorCode.Timeout;
            default:
                Log.Error($"Unkown FTDI Error {code}");
                return CommErrorCode.UnknownError;
        }
    }
}
