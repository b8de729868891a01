/*
 * Date and time display choices, each tied by a Format attribute to a .NET custom format string.
 */
using NorleRo.Attributes;

namespace NorleRo.Formating;

public static class FormatOption
{
    public enum DateTime
    {
        [Format("HH:mm:ss")]
        HoursWithSeconds,

        [Format("HH:mm")]
        HourAndMinutes,

        [Format("mm:ss")]
        MinutesSeconds,

        /// <summary>
        /// ff gives hundredths of a second, so 7.42 seconds prints as 07:42.
        /// </summary>
        [Format("ss:ff")]
        SecondsMS
    }
}
