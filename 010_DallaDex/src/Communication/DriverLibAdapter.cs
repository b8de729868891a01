/*
 * Exposes the driver's logging switch and one shared DriverEndpoint for device commands as static
 * members.
 */
using IxdaVel.Communication;

namespace DallaDex.Communication
{
    public static class DriverLibAdapter
    {
        static public bool DoLog { get => DriverSettings.DoLog; set => DriverSettings.DoLog = value; }

        static public DriverEndpoint DeviceCommands { get; } = new DriverEndpoint();
    }
}
