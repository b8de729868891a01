/*
 * Models a device clock as a device-reported time paired with the UTC moment it was captured. It
 * projects that clock forward by the local time that has passed since. AsClock turns this into a
 * ticking clock whose callback receives projected device times.
 */
using System;
using NorleRo.CleanUp;
using NorleRo.Threading;

namespace DallaDex.Classes
{
    public record DeviceTime(DateTime Time)
    {
        private readonly DateTime timeStamp = DateTime.UtcNow;
        public static implicit operator DeviceTime(DateTime time) => new DeviceTime(time);
        public DateTime TimeStamp => timeStamp;

        public DateTime Current => current();

        private DateTime current()
        {
            // For example, a device time of 10:00:00 captured at 09:59:50 UTC gives an offset of
            // 10 s. At 10:05:00 UTC this returns 10:05:10.
            var offset = Time.Ticks - TimeStamp.Ticks;
            return new DateTime(DateTime.UtcNow.Ticks + offset);
        }

    }
    public static class DeviceTimeExtensions
    {
        private static int id = 0;
        public static IDisposable AsClock(this DeviceTime self, Action<DateTime> onTick)
        {
            var myID = ++id;
            Clock clock = new Clock() { UTCTime = true };
            // The offset is fixed once, here. Disposing the returned object ends both the
            // subscription and the clock.
            var offset = self.Time.Ticks - self.TimeStamp.Ticks;
            return Disposables.Collect([
                clock.Tick.Subscribe(currentTime =>
                {
                    var time = new DateTime(currentTime.Ticks + offset);
                    onTick(time);
                }),clock
            ]);
        }
    }

}
