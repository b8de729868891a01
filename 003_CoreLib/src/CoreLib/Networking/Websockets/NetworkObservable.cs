/*
 * Publishes one value to every connected WebSocket as flattened JSON text. Accept hands each
 * client socket to HandleCommunication, which adds it to the shared subscriber list, sends it the
 * current value and keeps it listed until the client sends Close or the loop ends. OnNext stores a
 * new value, raises Changed and starts a background send of the stored value to a snapshot of the
 * list. The initial sends and the broadcasts all wait on one single-slot semaphore, so two sends
 * never run at the same time.
 */
using System.Net.WebSockets;
using System.Text;
using Microsoft.AspNetCore.Http;
using NorleRo.Interfaces;
using NorleRo.JSON;
using NorleRo.Reactive;

namespace CoreLib.Networking.Websockets;

public class NetworkObservable
{
    public class Publisher<TValue> : WebSockets.IHandler, ICanChange<TValue>
    {
        private Signal changed = new();
        public TValue Value { get; private set; }
        private List<WebSocket> subscribers = new();
        private WebSockets.Server server = new();
        /// <summary>
        /// Shared by notifyAllConnected and notifyCurrent, so a newcomer's first value and a
        /// broadcast can't write to the same socket together.
        /// </summary>
        private readonly SemaphoreSlim sending = new(1, 1);

        public Publisher(TValue init)
        {
            Value = init;
        }

        public ISignal Changed => changed;

        private void notifyAllConnected()
        {
            // Runs unawaited, so OnNext returns before any socket has been written.
            _ = Task.Run(async () =>
            {
                // One send at a time: a socket takes no concurrent sends.
                await sending.WaitAsync();
                try
                {
                    // Serialises the value current when the send starts, which may be newer than the
                    // one passed to OnNext.
                    var text = JSONSerializer.Flattened.Serialize(Value, typeof(TValue));
                    var msg = Encoding.UTF8.GetBytes(text);

                    // A closed subscriber is removed when its HandleCommunication ends; until then its
                    // send is still attempted.
                    WebSocket[] targets;
                    // Copied under the lock so HandleCommunication can add or remove sockets while
                    // the sends are awaited.
                    lock (subscribers) targets = subscribers.ToArray();
                    foreach (var x in targets)
                    {
                        await x.SendAsync(msg, WebSocketMessageType.Text, true, CancellationToken.None);
                    }
                }
                finally
                {
                    sending.Release();
                }
            });
        }

        private async Task notifyCurrent(WebSocket ws)
        {
            await sending.WaitAsync();
            try
            {
                var text = JSONSerializer.Flattened.Serialize(Value, typeof(TValue));
                var msg = Encoding.UTF8.GetBytes(text);
                await ws.SendAsync(msg, WebSocketMessageType.Text, true, CancellationToken.None);
            }
            finally
            {
                sending.Release();
            }
        }

        public void OnNext(TValue value)
        {
            Value = value;
            changed.Notify();
            notifyAllConnected();
        }

        public async Task HandleCommunication(WebSocket socket, CancellationToken token)
        {
            // Listed before the first send, so an OnNext that arrives during that send still
            // reaches this socket.
            lock (subscribers) subscribers.Add(socket);
            try
            {
                await notifyCurrent(socket);
                var buffer = new byte[1024];
                // Incoming data is read and thrown away; the loop only waits for Close, a state
                // other than Open, or cancellation.
                while (socket.State == WebSocketState.Open && !token.IsCancellationRequested)
                {
                    var result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                    if (result.MessageType == WebSocketMessageType.Close)
                        break;
                }
            }
            finally
            {
                lock (subscribers) subscribers.Remove(socket);
            }
        }

        public Task Accept(HttpContext context) => server.Accept(context, this);
    }
}
