/*
 * Protocol set that builds connect and disconnect protocols for a hardware identifier, implemented
 * by BLEConnectProtocols.
 */
using NorleRo.Interfaces;
using NorleRo.Types;
using IxdaVel.ProtocolFramework;

namespace IxdaVel.Communication.Interfaces
{
    public interface IHasConnectProtocols : IHasProtocols
    {
        Protocol Connect(HardwareIdentifier identifier);
        Protocol Disconnect(HardwareIdentifier identifier);
    }
}
