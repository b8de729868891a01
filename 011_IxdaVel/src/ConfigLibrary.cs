/*
 * Holds a process-wide, settable connection timeout that defaults to thirty seconds.
 */
using System;
using NorleRo.Logging;

namespace IxdaVel {
    /// <summary>
    /// Class ConfigLibrary.
    /// </summary>
    public static class ConfigLibrary {
        public static TimeSpan ConnectRFTimout { get; set; } = TimeSpan.FromSeconds(30);
    }
}
