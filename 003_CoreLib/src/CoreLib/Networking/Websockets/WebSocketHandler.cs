/*
 * Base handler that stores the socket and token given to HandleCommunication, then passes control
 * to OnCommunicationStarted, whose task sets how long the connection lives. Subclasses send
 * binary, UTF-8 text or flattened JSON through the stored socket.
 */
using System.Net.WebSockets;
using System.Text;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.JSON;

namespace CoreLib.Networking.Websockets;

public class WebSocketHandler : WebSockets.IHandler
{
    protected WebSocket? socket;
    protected CancellationToken token;
    protected bool isOpen => socket?.State == WebSocketState.Open;

    public virtual Task HandleCommunication(WebSocket socket, CancellationToken token)
    {
        this.socket = socket;
        this.token = token;
        return OnCommunicationStarted();
    }

    protected virtual Task OnCommunicationStarted()
        => Task.CompletedTask;

    /// <summary>
    /// Does nothing unless the socket is Open; a client socket only sends its close frame, while
    /// any other socket runs the full close handshake.
    /// </summary>
    protected virtual async Task Close(WebSocketCloseStatus reason, string? msg)
    {
        if (isOpen)
        {
            if (socket is ClientWebSocket)
            {
                await socket.CloseOutputAsync(reason, msg, token);
            }
            else
            {
                await socket.CloseAsync(reason, msg, token);
            }
        }
    }

    protected JSONSerializer serializer => JSONSerializer.Flattened;

    /// <summary>
    /// Needs HandleCommunication to have run first; the result is true once SendAsync completes,
    /// and a failed send surfaces as an exception.
    /// </summary>
    public async Task<Failable> SendBytes(ByteArray array)
    {
        await socket!.SendAsync(new ArraySegment<byte>((byte[])array), WebSocketMessageType.Binary, true, token);
        return true;
    }

    public async Task<Failable> SendText(string msg)
    {
        var bytes = Encoding.UTF8.GetBytes(msg);
        await socket!.SendAsync(bytes, WebSocketMessageType.Text, true, token);
        return true;
    }

    public async Task<Failable> SendJSON<TJson>(TJson value)
    {
        var msg = serializer.Serialize(value!, typeof(TJson));
        return await SendText(msg);
    }
}
