using IxdaVel.ProtocolFramework;

namespace IxdaVel.Communication
{
    /// <summary>
    /// Adds and removes paired collars by ID.
    /// </summary>
    public interface IHasDeviceManagementProtocols : IHasProtocols
    {
        Protocol AddDevice(uint deviceID, int collarIdentifierField);
        Protocol RemoveDevice(uint deviceID);
    }
}
