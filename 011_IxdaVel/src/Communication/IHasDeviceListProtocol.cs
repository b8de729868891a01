/*
 * Internal protocol set with one read protocol that fetches a device list.
 */
using IxdaVel.ProtocolFramework;

namespace IxdaVel.Communication
{
    internal interface IHasDeviceListProtocol : IHasProtocols
    {
        ReadProtocol GetDeviceList();
    }
}
