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

        /// <summary>
        /// The forms the device-access endpoint calls with a collar's identifier; sets that know
        /// the collar's type implement them, the others take its ID alone.
        /// </summary>
        Protocol AddDevice(NorleRo.Types.IDeviceIdentifier collar) => AddDevice(collar.DeviceID, 0);
        Protocol RemoveDevice(NorleRo.Types.IDeviceIdentifier collar) => RemoveDevice(collar.DeviceID);
    }
}
