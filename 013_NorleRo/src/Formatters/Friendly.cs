/*
 * Turns sizes, counts, numbers, types and arbitrary values into short display text.
 */
using NorleRo.Interfaces;
using NorleRo.Reflexion;

namespace NorleRo.Formatters;

public static class Friendly
{
    public static string AsText(this string[] self, string newlineChar = "\n") => string.Join(newlineChar, self);

    /// <summary>
    /// Each unit is divided by 1024 and shown with two decimals, so 1536 gives 1.50 KB and 1023
    /// stays 1023 Byte.
    /// </summary>
    public static string FileSize(long size)
    {
        // Less than 1 kilobyte
        if (size < 1024)
            return $"{size} Byte";

        // Less than 1 megabyte
        if (size < 1024 * 1024)
            return $"{((double)size / 1024):F2} KB";

        // Less than 1 gigabyte
        if (size < 1024 * 1024 * 1024)
            return $"{((double)size / (1024 * 1024)):F2} MB";

        // Greater than 1 gigabyte
        return $"{((double)size / (1024 * 1024 * 1024)):F2} GB";
    }

    /// <summary>
    /// Only exactly 1 takes the singular: Plural(0, "file", "files") gives "0 files".
    /// </summary>
    public static string Plural(int value, string singular, string plural)
    => value != 1 ? $"{value} {plural}" : $"{value} {singular}";

    /// <summary>
    /// n0 inserts the current culture's group separators, and any commas are then turned into dots,
    /// so 1234567 gives 1.234.567 where the separator is a comma.
    /// </summary>
    public static string ThousandSeperator(uint value) => string.Format("{0:n0}", value).Replace( ',', '.');
    public static string ThousandSeperator(int value) => string.Format("{0:n0}", value).Replace( ',', '.' );

    public static string Type(object type) => type.GetType().FriendlyName();

    public static string Path(string path, int characterLimit = -1)
    {
        return path;
    }

    /// <summary>
    /// Falls back to the type's own name when TryGetGenericArgument finds no argument.
    /// </summary>
    public static string GenericArgumentName(this Type type)
    {
        if( type.TryGetGenericArgument(out var arguemnt) )
            return arguemnt.Name;

        return type.Name;
    }

    /// <summary>
    /// IHasName wins first, then ICollection is counted through Count; any other IEnumerable, a
    /// string included, is enumerated fully to count it, and everything else uses ToString.
    /// </summary>
    public static string Anonymous<TValue>(TValue value)
    {
        Func<int,string> counter = (count) => {
            var typeName = value.GetType().GenericArgumentName();
            return $"[{typeName} x {count}]";
        };

        Func<System.Collections.IEnumerable,string> countEnum = (enm) => {
            var count = 0;

            foreach (var item in enm)
            {
                count++;
            }

            return counter(count);
        };

        return value switch
        {
            IHasName hasName => hasName.Name,
            System.Collections.ICollection coll => counter(coll.Count),
            System.Collections.IEnumerable enm => countEnum(enm),
            _ => value.ToString()
        };
    }

}
