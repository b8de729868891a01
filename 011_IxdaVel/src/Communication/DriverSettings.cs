/*
 * Holds process-wide driver defaults that any caller can change: logging is on and the RF connect
 * timeout is ten seconds.
 */
using System;

namespace IxdaVel.Communication {
    public static class DriverSettings {
        public static bool DoLog { get; set; } = true;
        public static TimeSpan ConnectRFTimout { get; set; } = TimeSpan.FromSeconds(10);
    }
}
