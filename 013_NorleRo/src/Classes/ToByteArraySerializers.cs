/*
 * Converts integers, enums and byte sequences into ByteArray values of a chosen length and byte
 * order.
 */
namespace NorleRo.Classes;

public static class ToByteArraySerializers
{
    public static ByteArray ToByteArray<TEnum>(this TEnum enumValue, int Length) where TEnum : Enum
        => (Convert.ToInt32(enumValue)).ToByteArray(Length);

    public static ByteArray ToByteArray(this byte value)
        => new byte[] { value };

    /// <summary>
    /// Byte i takes the bits from i*8 upward, with the shift capped at 31. Bytes past the fourth
    /// therefore repeat the sign: -1 with Length 6 gives six 0xFF bytes. Example: 0x1234 with
    /// Length 3 gives [0x34, 0x12, 0x00], or [0x00, 0x12, 0x34] big-endian.
    /// </summary>
    public static ByteArray ToByteArray(this int value, int Length, Endian endian = Endian.Little)
    {
        var bytes = new ByteList(0);
        for (int i = 0; i < Length; i++)
            bytes[i] = (byte)((value >> Math.Min(i * 8, 31)) & 0xff);

        if (endian == Endian.Big)
            bytes = bytes.Reverse();
        return bytes;
    }

    /// <summary>
    /// The cast keeps the bit pattern, so the first four bytes match the unsigned value.
    /// </summary>
    public static ByteArray ToByteArray(this uint value, int Length, Endian endian = Endian.Little) =>
        ((int)value).ToByteArray(Length, endian);

    public static ByteArray ToByteArray(this uint value, Endian endian = Endian.Little) =>
        ((int)value).ToByteArray(4, endian);

    public static ByteArray ToByteArray(this short value, Endian endian = Endian.Little) =>
        ((int)value).ToByteArray(2, endian);

    public static ByteArray ToByteArray(this ushort value, Endian endian = Endian.Little) =>
        ((int)value).ToByteArray(2, endian);

    public static ByteArray ToByteArray(this IEnumerable<byte> arr) =>
        arr.ToArray();
}
