/*
 * Internal protocol set for reading an info packet for a device type and connecting, plus the
 * inherited device listing.
 */
using NorleRo.Types;
using IxdaVel.ProtocolFramework;

namespace IxdaVel.Communication
{
    internal interface IControlProtocols : IHasProtocols, IHasDeviceListProtocol
    {
        ReadProtocol GetInfoPacket(DRANOVEXDeviceType type);
        Protocol Connect(HardwareIdentifier identifier);
    }
}
