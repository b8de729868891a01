/*
 * Holds process-wide driver values: the first three are mutable static fields, while the delay and
 * keep-alive values are read-only properties.
 */
namespace IxdaVel
{
    /// <summary>
    /// Retry Settings Global for all Drivers/Devices
    /// </summary>
    public static class Settings
    {
        public static int USB_VENDOR_ID = 0x274E;
        public static uint MAX_RETRIES = 2;
        public static uint COMM_TIMEOUT = 3;
        public static uint RF_DELAY { get; } = 1200;
        public static uint RF_PACKET_DELAY { get; } = 150;
        public static uint KEEP_ALIVE_MS { get; } = 900;
    }
}
