/*
 * Two WebSocketHandler variants. TransferHandler keeps a connection open until SetCompleted is
 * called and leaves sending to the caller. ListenHandler reads messages into a reusable buffer and
 * passes each one to OnMessageReceived, one at a time, until the peer closes.
 */
using System.Net.WebSockets;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace CoreLib.Networking.Websockets
{
    public class TransferHandler : WebSocketHandler
    {
        private Completable? completable;

        /// <summary>
        /// Does nothing before a connection starts, because the Completable is created for each
        /// connection.
        /// </summary>
        public void SetCompleted() => completable?.SetCompleted();

        protected override Task OnCommunicationStarted()
        {
            completable = new Completable();
            return completable.Await();
        }
    }

    public class ListenHandler : WebSocketHandler
    {
        protected virtual Task OnMessageReceived(msg Message) => Task.FromResult((Failable)false);

        protected record msg(bool isText, Func<string> Text, Func<ByteArray> Bytes);

        byte[] buffer = new byte[4096];

        private ByteArray getBufferAsBytes(int count) => new(buffer.Slice(0, count));
        private string getBufferAsString(int count) => System.Text.Encoding.UTF8.GetString(buffer, 0, count);

        protected override async Task OnCommunicationStarted()
        {
            while (isOpen && !token.IsCancellationRequested)
            {
                // Read on each pass, so SetBufferSize takes effect at the next receive; a message
                // longer than the buffer arrives as several receives, and each is passed on
                // separately.
                Memory<byte> buf = buffer;
                var result = await socket.ReceiveAsync(buf, token);

                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await socket.CloseOutputAsync(socket.CloseStatus!.Value, socket.CloseStatusDescription, token);
                    return;
                }

                // The decoders read the shared buffer only when called, so they hold this
                // message's data only until OnMessageReceived's task completes.
                var packetInfo = new msg(result.MessageType == WebSocketMessageType.Text,
                    () => getBufferAsString(result.Count), () => getBufferAsBytes(result.Count));

                await OnMessageReceived(packetInfo);
            }
        }

        protected void SetBufferSize(int size) => buffer = new byte[size];
    }
}
