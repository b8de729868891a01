/*
 * Pairs a device clock reading with the UTC moment it was captured and projects it forward. The
 * offset between the two is added to the current UTC time, either on demand through Current or on
 * each tick of a UTC clock through AsClock.
 */
using System;
using System.Diagnostics;
using NorleRo.CleanUp;
using NorleRo.Threading;

namespace DallaDex.Configuration.Devices
{
    public record DeviceTime(DateTime Time)
    {
        // Allow to implicitly convert the Timestamp
        public static implicit operator DeviceTime(DateTime time) => new DeviceTime(time);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DateTime _time = Time;

        public new DateTime Time
        {
            get => _time;
            init => _time = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DateTime _timeStamp = DateTime.UtcNow;
        public DateTime TimeStamp => _timeStamp;
        public DateTime Current => current();
        private DateTime current()
        {
            // Example: device time 10:00 read at UTC 09:00 gives ticksDiff of one hour. Because
            // the difference is added, Current at UTC 09:10 is 10:10.
            long ticksDiff = Time.Ticks - TimeStamp.Ticks;
            return new DateTime(DateTime.UtcNow.Ticks + ticksDiff);
        }
    }
    public static class DeviceTimeExtensions
    {
        private static int id = 0;

        public static IDisposable AsClock(this DeviceTime self, Action<DateTime> onTick)
        {
            int myID = id++;
            // Computed once per call, so this clock keeps the offset of this reading even if the
            // device time later drifts.
            long offset = self.Time.Ticks - self.TimeStamp.Ticks;
            // send the correct current device time
            void to(DateTime currentTime)
            {
                long device_Ticks = currentTime.Ticks + offset;
                DateTime device = new(device_Ticks);
                onTick(device);
            }
            var clock = new Clock() { UTCTime = true };
            return new[]
            {
                clock.Tick.Subscribe(to),
                clock
            }.Collect();
        }
    }
}
