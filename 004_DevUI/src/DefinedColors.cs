/*
 * Gathers fixed colors: device offline, online and connecting states, failure and info highlights,
 * and, under Synenex, a set of blue shades and a text color.
 */
using System.Drawing;

namespace DevUI
{
    public static class DefinedColors
    {
        public static readonly Color DeviceOffline = Color.Red;
        public static readonly Color DeviceOnline = Color.Green;
        public static readonly Color DeviceConnecting = Color.Green;
        public static readonly Color Failure = Color.Orange;
        public static readonly Color Info = SystemColors.Info;

        public static class Synenex
        {
            public static Color BlueDark { get; } = Color.FromArgb(43, 66, 101);
            public static Color Blue { get; } = Color.FromArgb(80, 99, 127);
            /// <summary>
            /// Made from one packed 32-bit ARGB value instead of separate components.
            /// </summary>
            public static Color Text { get; } = Color.FromArgb(0x00E7EAF6);
            public static Color BrightBlue { get; } = Color.FromArgb(213, 225, 242);
        }
    }
}
