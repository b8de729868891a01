/*
 * Protocol that carries another protocol, exposed read-only through Example.
 */
namespace IxdaVel.ProtocolFramework;

public class DynamicProtocol : Protocol
{
    public Protocol Example { get; }

    public DynamicProtocol(Protocol example)
    {
        Example = example;
    }
}
