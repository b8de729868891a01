using System.Linq;

namespace NorleRo.SystemClassExtensions;

public static class BitMask
{
    /// <summary>
    /// Bit helpers that work through 32-bit values; T must be convertible by Convert.
    /// </summary>
    const uint FULL_MASK = 0xFFFFFFFF;
    public static (byte, byte) Split(this short data) => ((byte)(data >> 8), (byte)(data & 0xFF));

    public static (byte, byte) Split(ushort data) => ((byte)(data >> 8), (byte)(data & 0xFF));

    /// <summary>
    /// Example: upper 0x12 and lower 0x34 give 0x1234.
    /// </summary>
    public static ushort AsShort(byte upper, byte lower) => (ushort)((upper << 8) | lower);

    public static T AsVector<T, TEnum>(params (bool Set, TEnum position)[] positions) where T : struct => AsVector<T>(positions.Select(p => (p.Set, Convert.ToInt32(p.position))).ToArray());

    public static T AsVector<T>(params (bool Set, int position)[] positions) where T : struct
    {
        var sum = 0;
        foreach (var (Set, position) in positions)
        {
            if (Set)
            {
                // Positions must be 0 to 31; C# masks the shift count, so 32 acts as 0. Setting
                // positions 0 and 3 gives 9.
                sum |= 1 << position;
            }
        }
        if (typeof(T) == typeof(uint))
        {
            return (T)(object)unchecked((uint)sum);
        }
        return (T)Convert.ChangeType(sum, typeof(T));
    }

    public static bool AsBool<T>(T value, int bitPosition) where T : struct => ((Convert.ToInt32(value) & (1 << bitPosition)) != 0);
    /// <summary>
    /// Returns value unchanged; bitPosition only goes through Convert.ToInt32.
    /// </summary>
    public static T SetBool<T, TEnum>(T value, TEnum bitPosition) where T : struct where TEnum : Enum
    {
        var _ = Convert.ToInt32(bitPosition);
        return value;
    }
    public static bool AsBool<T, TEnum>(T value, TEnum bitPosition) where T : struct where TEnum : Enum
    {
        return BitMask.AsBool(value, Convert.ToInt32(bitPosition));
    }

    /// <summary>
    /// masks the lower bits of an integer
    /// </summary>
    /// <param name="mask"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public static T Lower<T>(int amountMaskedLSBs, T value) where T : struct
    {
        // Subtracting 1 from 1<<n leaves exactly the n low bits set, for example n=4 gives 0xF.
        // Valid n is 0 to 31.
        uint mask = ((uint)1 << amountMaskedLSBs) - 1u; // this subtraction is the magic move
        return (T)Convert.ChangeType(Convert.ToUInt32(value) & mask, typeof(T));
    }

    /// <summary>
    /// masks the upper bits of an integer
    /// </summary>
    /// <param name="amountMaskedMSBs"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static T Upper<T>(int amountMaskedMSBs, T value) where T : struct
    {
        // Keeps the low 32-n bits and then shifts them right by n, so this returns value bits n to
        // 31-n, not the top n bits.
        uint mask = FULL_MASK >> amountMaskedMSBs;
        return (T)Convert.ChangeType((Convert.ToUInt32(value) & mask) >> amountMaskedMSBs, typeof(T));
    }

    /// <summary>
    /// mask the bits of an integer up to a specific (lower) bit
    /// </summary>
    /// <param name="lowestMaskedBit"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static T DownTo<T>(int lowestMaskedBit, T value) where T : struct => (T)Convert.ChangeType(Upper(16 - lowestMaskedBit, Convert.ToInt32(value)), typeof(T));

    /// <summary>
    /// masks the bit of an integer from a specific upper bit to a specific (lower) bit
    /// </summary>
    /// <param name="lowestMaskedBit"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static T Slice<T>(int msBit, int lsBit, T value) where T : struct
    {
        // Keeps bits lsBit to msBit inclusive, then moves them down to bit 0. For msBit 7 and
        // lsBit 4 the mask is 0xF0; 0xAB gives 0xA.
        uint mask = FULL_MASK >> (31 - msBit) & FULL_MASK << lsBit;
        return (T)Convert.ChangeType((Convert.ToUInt32(value) & mask) >> lsBit, typeof(T));
    }

    // No magic here because I found and error with this method :) 
    public static int Upper(int amountMaskedMSBs, int value)
    {
        uint mask = FULL_MASK >> amountMaskedMSBs;
        return value & (int)mask;
    }
    /// <summary>
    /// mask the bits of an integer up to a specific (lower) bit
    /// </summary>
    /// <param name="lowestMaskedBit"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static int DownTo(int lowestMaskedBit, int value) => Upper((32 - lowestMaskedBit), value);
}
