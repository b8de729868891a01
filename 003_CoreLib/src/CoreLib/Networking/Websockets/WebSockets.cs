/*
 * Holds the two ends of a WebSocket connection, and both drive the shared IHandler contract.
 * Client dials a URL and sends its Name in a request header, while Server upgrades an incoming
 * HTTP request. Each then awaits the handler's HandleCommunication for the whole life of the
 * connection.
 */
using System.Net.WebSockets;
using Microsoft.AspNetCore.Http;
using NorleRo.Interfaces;

namespace CoreLib.Networking.Websockets;

public class WebSockets
{
    public interface IHandler
    {
        Task HandleCommunication(WebSocket socket, CancellationToken token);
    }

    public class Participant : Named
    {
        protected virtual async Task Close(WebSocket socket, string msg = "")
        {
            if (socket.State == WebSocketState.Open)
            {
                if (socket is ClientWebSocket)
                {
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, msg, CancellationToken.None);
                }
                else
                {
                    await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, msg, CancellationToken.None);
                }
            }
        }
    }

    public class Client : Participant
    {
        /// <summary>
        /// Replaced at the start of each Connect, so an instance taken before that call is not the
        /// one Connect completes.
        /// </summary>
        public Completable accepted = new();

        public virtual async Task Connect(Uri url, IHandler handler)
        {
            accepted = new();
            var socket = new ClientWebSocket();
            socket.Options.SetRequestHeader("client-name", Name);
            var token = new CancellationToken();

            try
            {
                await socket.ConnectAsync(url, token);
            }
            catch (Exception) { }

            accepted.SetCompleted();
            await handler.HandleCommunication(socket, token);
            await Close(socket);
        }
    }

    public class Server : Participant
    {
        protected virtual void onAcceped(HttpContext context, WebSocket socket)
        {

        }

        protected virtual void onDenied(HttpContext context)
        {

        }

        protected virtual void onFinished(WebSocket socket)
        {

        }

        public async Task Accept(HttpContext context, IHandler handler)
        {
            if (context.WebSockets.IsWebSocketRequest)
            {
                var socket = await context.WebSockets.AcceptWebSocketAsync();
                onAcceped(context, socket);
                // Passes no cancellation; onFinished runs only if the handler returns without
                // throwing.
                await handler.HandleCommunication(socket, default);
                onFinished(socket);
            }
            else
            {
                // A request that is not a WebSocket request gets status 400 and a short text body
                // before onDenied runs.
                context.Response.StatusCode = 400;
                await context.Response.WriteAsync("Expecting Websockets");
                onDenied(context);
            }
        }
    }
}
