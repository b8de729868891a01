/*
 * Turns raw camera log codes into labels for display. One map covers the recording configuration
 * byte and the other covers the two-bit priority mode.
 */
namespace LanmeDex.Data
{
    internal static class CameraLogConfig
    {
        /// <summary>
        /// The named codes are even values from 0x5A to 0x6C, plus 0 for a device command. Any
        /// other code falls back to its decimal text, so 0x5B shows as "91".
        /// </summary>
        public static string ConfigMap(int code)
        {
            switch (code)
            {
                case 0x5A:
                    return "4k 30Hz 16:9 superview" + "";
                case 0x5C:
                    return "4k 30Hz 16:9 normal" + "";
                case 0x5E:
                    return "2k7 60Hz 16:9 superview" + "";
                case 0x60:
                    return "2k7 60Hz 16:9 normal" + "";
                case 0x62:
                    return "2k7 30Hz 16:9 normal" + "";
                case 0x64:
                    return "1080p 60Hz 16:9 superview" + "";
                case 0x66:
                    return "1080p 60Hz 16:9 normal" + "";
                case 0x6A:
                    return "720 60Hz 16:9 normal" + "";
                case 0x6C:
                    return "720 30Hz 16:9 normal" + "";
                case 0x00:
                    return "Device Command" + "";

                default:
                    return code.ToString();
            }
        }

        /// <summary>
        /// Only 0, 2 and 3 have names. CameraLogData passes a two-bit value, so a mode of 1 shows
        /// as "1".
        /// </summary>
        public static string PriorityMap(int code)
        {
            switch (code)
            {
                case 0:
                    return "Photo";
                case 2:
                    return "Video std. prio.";
                case 3:
                    return "Video high prio.";
                default:
                    return code.ToString();
            }
        }
    }
}
