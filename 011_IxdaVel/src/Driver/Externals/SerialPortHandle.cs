/*
 * Adapts a System.IO.Ports SerialPort to CommHandleBase: the constructor opens the port, reads
 * collect bytes until the requested count or a deadline, writes send the whole message in one
 * call, and disposal closes the port.
 */
using System.IO.Ports;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Driver.Classes;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace IxdaVel.Driver.Externals;

public class SerialPortHandle : CommHandleBase
{
    public override bool IsOpen => port.IsOpen;
    private readonly SerialPort port = new SerialPort();

    public SerialPortHandle(HardwareIdentifier device, SerialPort port) : base(device)
    {
        this.port = port;
        // The deadline in read is only checked between Read calls, so a single call blocking for
        // this 5 s timeout can carry a read past the caller's TimoutMS.
        port.ReadTimeout = 5000;
        port.WriteTimeout = 5000;
        port.Open();
    }

    protected override void disposeAction()
    {
        port.Close();
    }

    protected override async Task<Failable<ByteArray>> read(int cnt, uint TimoutMS)
    {
        Timed time = new();
        TimeSpan timeout = TimeSpan.FromMilliseconds(TimoutMS);
        byte[] buffer = new byte[cnt];
        int readCnt = 0;
        // Read may return fewer bytes than asked, so the offset advances; for example, cnt 4 with
        // reads of 3 and then 1 byte fills the buffer on the second pass.
        while(!time.IsOlderThan(timeout))
        {
            try
            {
                int byteRead = port.Read(buffer, readCnt, cnt - readCnt );
                readCnt += byteRead;
                if ( readCnt == cnt )
                {
                    return new ByteArray( buffer );
                }
            }
            catch {}
        }

        // Exceptions from Read are swallowed above, so every failure ends up reported as this
        // timeout.
        return new CommInterfaceException(CommErrorCode.Timeout, "Could not read from port" );
    }

    protected override Task<Failable<int>> write(ByteArray msg)
    {
        try
        {
            port.Write(msg,0, msg.Length);
            return Task.FromResult( Failable.Ok(msg.Length) );
        }
        catch (Exception ex)
        {
            return Task.FromResult( (Failable<int>) ex );
        }
    }
}
