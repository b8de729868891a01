/*
 * Opens a CommPort as a stream of received ByteArray chunks, refusing ports that are already open
 * and registering the opened handle with the stream for disposal. The baud rate is 115200 unless
 * one is given.
 */
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.EnumTypes;
using NorleRo.Classes;
using NorleRo.Reactive;

namespace IxdaVel.Driver;

internal partial class CommRXStream : NorleRo.CleanUp.Scope
{
    private readonly CommPort port;
    public CommRXStream(CommPort port) : this(port, BaudRate.Baud_115200) { }
    public virtual BaudRate Baudrate { get; init; } = BaudRate.Baud_115200;
    public bool TakeLast { get; set; } = true;

    public CommRXStream(CommPort port, BaudRate baudrate)
    {
        this.port = port;
        this.Baudrate = baudrate;
    }

    public Failable<IStream<ByteArray>> OpenStream(int countWindow, TimeSpan timeOut)
    {
        // An already open port fails at once with DeviceDriverException instead of being opened
        // again.
        if (port.IsOpen) return new DeviceDriverException($"Commport {port.Name} already open");
        Failable<ICommHandle> result = port.Open(Baudrate);
        if (result.Failed) return result.Exception;
        var resultStream = new Stream<ByteArray>(startStream(result.Value, countWindow, timeOut));
        resultStream.AddDisposable(result.Value);
        return resultStream;
    }

    private async Task<Failable<ByteArray>> takeFromLast(FTDIHandle handle, int countWindow)
    {
        Failable<ByteArray> bytes = await handle.ReadFullBuffer();
        if (bytes.Failed) return bytes;
        ByteArray msg = bytes.Value;
        // Trims to countWindow bytes only when the buffer is longer: 10 bytes with window 4 give 4
        // bytes, while 3 bytes come back unchanged.
        ByteArray arr = msg.Length >= countWindow ? msg.Take(countWindow) : msg;
        return arr;
    }
}
