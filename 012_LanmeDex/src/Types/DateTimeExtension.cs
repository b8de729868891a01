using System;

namespace LanmeDex.Types
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// Three bytes, year as an offset from 2000 first, the layout Date.Deserialize reads.
        /// </summary>
        public static byte[] GetBytes(DateTime date) =>
            new[] { (byte)(date.Year - 2000), (byte)date.Month, (byte)date.Day };
    }
}
