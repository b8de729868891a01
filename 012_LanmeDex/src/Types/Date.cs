/*
 * Converts between DateTime or DateOnly values and compact encodings counted from 1 January 2000:
 * three-byte dates, signed day counts and second counts.
 */
using System;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace LanmeDex.Types
{
    public static class Date
    {
        public static readonly DateTime Millenium = new(2000, 1, 1); 
        static readonly  DateOnly Millenium_DateOnly  = new(2000,1,1);

        public static DateOnly? Deserialize(ByteArray array, bool yearFirst = true) {
            // Any length other than three bytes, and any impossible date (caught below), gives
            // null.
            if (array.Length != 3)
                return null;
            try {
                // Year bytes add 2000, so 24, 2, 29 gives 29 February 2024, while 23, 2, 29 throws
                // and returns null. The false case reads day, month, year.
                return yearFirst
                        ? new DateOnly(array[0] + 2000, array[1], array[2])
                        : new DateOnly(array[2] + 2000, array[1], array[0]);
            }
            catch { return null; }
        }
        public static DateTime FromSeconds(int seconds) => Millenium.AddSeconds(seconds);
        public static DateOnly FromDays(short days) => Millenium_DateOnly.AddDays(days);
        /// <summary>
        /// Fractional days are cut off by the cast, and a short covers about 89 years on each side
        /// of 2000.
        /// </summary>
        public static short FromDays(DateOnly days) => (short)(days.ToDateTime(new()) - Millenium).TotalDays;
        public static int ToSeconds(DateTime date) => (int)(date - Millenium).TotalSeconds;

    }
}
