/*
 * Converts between TimeSpan and integer minute or second counts. The reverse conversions cast and
 * drop any fraction, for example 90.9 seconds gives 90.
 */
using System;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace LanmeDex.Types
{
    public static class Time
    {
        public static TimeSpan FromMinutes(ushort minutes)
            => TimeSpan.FromMinutes(minutes);
        public static TimeSpan FromMinutes(short minutes)
            => TimeSpan.FromMinutes(minutes);
        public static TimeSpan FromSeconds(int seconds)
            => TimeSpan.FromSeconds(seconds);
        public static int ToSeconds(TimeSpan time)
            => (int)time.TotalSeconds;
        public static short ToMinutes(TimeSpan time)
            => (short)time.TotalMinutes;
    }
}
