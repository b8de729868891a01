using DallaDex.Devices;

namespace DallaDex.FileIO
{
    /// <summary>
    /// The services the library's parts share: the one device registration that the connect,
    /// parameter and terminal comms and the registration listener reach.
    /// </summary>
    public static class Services
    {
        public static DeviceRegistration DeviceRegistration { get; set; } = new DeviceRegistration();
    }
}
