/*
 * Holds plain message shapes: a topic with a packet size and an optional packet count, and a
 * response with a success flag and optional error text.
 */
namespace CoreLib.Networking.Websockets;

/// <summary>
/// Defines the message structs for WebSocketObservables
/// </summary>
public class WebMessage
{
    public interface ITopic
    {
        public int PacketSize { get; }
        public int? PacketCount { get; }
    }

    public class Topic : ITopic
    {
        public int PacketSize { get; set; }
        public int? PacketCount { get; set; }
    }

    public class Response
    {
        public bool Success;
        public string? Error;
    }
}
