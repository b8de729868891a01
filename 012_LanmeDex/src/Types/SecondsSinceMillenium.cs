/*
 * Converts between a DateTime and a count of seconds after Date.Millenium. It provides implicit
 * int conversions in both directions and an offset constructor that adds seconds through the int
 * form.
 */
using System;

namespace LanmeDex.Types
{
    public class SecondsSinceMillenium
    {
        public DateTime date;
        public static DateTime FromInt(int value)
        {
            return new SecondsSinceMillenium(value).date;
        }

        public SecondsSinceMillenium(int value)
        {
            date = Date.Millenium;
            // The int is read as unsigned, so -1 adds 4294967295 seconds instead of going back
            // one.
            date = date.AddSeconds((UInt32)value);
        }
        public SecondsSinceMillenium(DateTime dt)
        {
            date = dt;
        }

        public SecondsSinceMillenium(SecondsSinceMillenium baseVal, int offset)
            : this(baseVal.convertToInt() + offset)
        {
        }

        public static implicit operator int(SecondsSinceMillenium time)
        {
            return time.convertToInt();
        }
        public static implicit operator SecondsSinceMillenium(int value)
        {
            return new SecondsSinceMillenium(value);
        }

        private int convertToInt()
        {
            // The int cast drops fractional seconds, so a date 1.7 s after the base converts to 1.
            return (int)(date - Date.Millenium).TotalSeconds;
        }

        private static SecondsSinceMillenium convertFromInt()
        {
            return new SecondsSinceMillenium(0);
        }
        public override string ToString()
        {
            return date.ToString("dd.MM.yyyy, HH:mm:ss");
        }
    }
}
