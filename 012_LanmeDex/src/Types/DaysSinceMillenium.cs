/*
 * Turns a signed day count into a date counted from 1 January 2000, for example -1 gives 31
 * December 1999.
 */
using System;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace LanmeDex.Types
{
    public class DaysSinceMillenium
    {
        public static DateOnly FromShort(short value)
        {
            return Millenium_DateOnly.AddDays(value);
        }
        static readonly DateOnly Millenium_DateOnly = new(2000, 1, 1);
    }
}
