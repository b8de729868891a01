using DallaDex.Devices;

namespace DallaDex.FileIO
{
    /// <summary>
    /// Process-wide services shared by the connect path and the views: one device registration
    /// that every user reads, registers and removes devices through.
    /// </summary>
    public static class Services
    {
        public static DeviceRegistration DeviceRegistration { get; } = new DeviceRegistration();
    }
}
