/*
 * Protocol set that reads the requested parameters as output and writes a parameter list.
 */
using IxdaVel.ProtocolFramework;

namespace IxdaVel.Communication
{
    public interface IHasParameterProtocols : IHasProtocols
    {
        ReadProtocol ReadParameter(byte[] RequestedParameters);
        Protocol WriteParameter(byte[] WriteParameter);
    }
}
