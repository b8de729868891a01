/*
 * Turns a port's receive stream into a stream of single bytes and uses it to find which ports are
 * currently sending data. Each port is opened at 115200 baud and listened to for 50 ms, in
 * parallel with the others, then disposed; ports that yield at least one byte are returned.
 */
using IxdaVel.EnumTypes;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Types;
using NorleRo.Threading;
using NorleRo.Extensions;

namespace IxdaVel.Driver;

internal class CommByteStream : CommRXStream
{
    public CommByteStream(CommPort port, BaudRate baudrate) : base(port, baudrate) { }

    public Failable<IStream<byte>> OpenByteStream(TimeSpan timeOut)
    {
        Failable<IStream<ByteArray>> fromBytes = base.OpenStream(1, timeOut);
        if (fromBytes.Failed) return fromBytes.Exception;
        var wrapper = fromBytes.Value;

        var byteStream = new Stream<byte>();
        // Requests a window of 1 and forwards only the first byte of each emitted ByteArray.
        byteStream.AddDisposable(wrapper.Subscribe((bytes) => byteStream.OnNext(bytes.First())));
        byteStream.AddDisposable(wrapper);

        return byteStream;
    }
}

public static class CommHandleExtensions
{
    public static Failable<IStream<byte>> OpenByteStream(this CommPort self)
    {
        var baudrate = BaudRate.Baud_115200;
        CommByteStream stream = new CommByteStream(self, baudrate);
        var timeout = TimeSpan.FromMilliseconds(100);
        return stream.OpenByteStream(timeout);
    }
    public static async Task<List<CommPort>> AnalyzeStreamActivity(this IObservableList<CommPort> self)
    {
        var propeDuration = TimeSpan.FromMilliseconds(50);

        Func<CommPort, Task<bool>> isActive = async (port) =>
        {
            var result = port.OpenByteStream();
            // A port that cannot be opened, including one that is already open, counts as
            // inactive.
            if (result.Failed) return false;
            bool received = false;
            result.Value.WaitOne((byte _) => received = true);
            await Timers.WaitAsync(propeDuration);
            result.Value.Dispose();
            return received;
        };

        var activeCommportsEnumerable = await self.SelectParallel(async (CommPort commport) =>
        {
            bool active = await isActive(commport);
            return (active, commport);
        });
        // Keeps only the ports whose probe received data: with three ports and only the second
        // sending, the result holds one port.
        return activeCommportsEnumerable.Where(p => p.Item1).Select(p => p.Item2).ToList();
    }
}
