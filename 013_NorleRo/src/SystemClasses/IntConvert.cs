using System.Runtime.CompilerServices;

namespace NorleRo.SystemClasses;

public static class IntConvert
{
    /// <summary>
    /// Comparing only the low 16 bits makes a short equal to its unsigned-wrapped int: (short)-1
    /// matches 65535 because both give 0xFFFF.
    /// </summary>
    public static bool EqualTo(this short self, short other) => self.EqualTo((int)other);
    public static bool EqualTo(this short self, int other) => (self & 0xFFFF) == (other & 0xFFFF);

    /// <summary>
    /// Parses base-16 text and returns false on any conversion exception, leaving digit at 0. "0",
    /// "0x0" and "0x" are answered directly as zero.
    /// </summary>
    public static bool TryHex(string input, out int digit)
    {
        digit = 0;

        if (input == "0" || input == "0x0" || input == "0x")
            return true;

        try
        {
            digit = Convert.ToInt32(input, 16);
        }
        catch
        {
            return false;
        }

        return true;
    }
}
