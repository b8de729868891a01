/*
 * Writes integers, bytes, arrays and strings into a ByteList at a given position through
 * SetFromIndex, first turning each value into its bytes in little- or big-endian order.
 * GetFunctionName maps a value type, byte width and Endian to the name of the matching setter
 * here. It covers more types than the reader side, including ByteArray, byte arrays and strings.
 */
using System.Diagnostics.CodeAnalysis;

namespace NorleRo.Classes.DataArray;

public static class FastArraySetter
{
    /// <summary>
    /// BitConverter gives the running machine's byte order, so this matches SetIntBig only on
    /// big-endian hosts.
    /// </summary>
    public static void SetInt(this ByteList list, int position, int value)
    {
        list.SetFromIndex(position, BitConverter.GetBytes(value));
    }

    public static void SetIntBig(this ByteList list, int position, int value)
    {
        // The shifts pick each byte from the top down, so 0x01020304 is written as 01 02 03 04.
        list.SetFromIndex(position, [(byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)(value >> 0)]);
    }

    /// <summary>
    /// May exceed
    /// </summary>
    public static void SetInt3Byte(this ByteList list, int position, int value)
    {
        // Only the low three bytes are written: 0x01020304 becomes 04 03 02, and the 01 is
        // dropped.
        list.SetFromIndex(position, [(byte)value, (byte)(value >> 8), (byte)(value >> 16)]);
    }

    public static void SetInt3ByteBig(this ByteList list, int position, int value)
    {
        list.SetFromIndex(position, [(byte)(value >> 16), (byte)(value >> 8), (byte)(value >> 0)]);
    }

    public static void SetShort(this ByteList list, int position, short value)
    {
        list.SetFromIndex(position, BitConverter.GetBytes(value));
    }

    public static void SetShortBig(this ByteList list, int position, short value)
    {
        list.SetFromIndex(position, [(byte)(value >> 8), (byte)(value >> 0)]);
    }

    public static void SetUShort(this ByteList list, int position, ushort value)
    {
        list.SetFromIndex(position, BitConverter.GetBytes(value));
    }

    public static void SetUShortBig(this ByteList list, int position, ushort value)
    {
        list.SetFromIndex(position, [(byte)(value >> 8), (byte)(value >> 0)]);
    }

    public static void SetByte(this ByteList list, int position, byte value)
    {
        list.SetFromIndex(position, [value]);
    }

    public static void SetString(this ByteList list, int position, string? value)
    {
#pragma warning disable CS8604 // Dereferenzierung eines möglichen NULL-Verweisarguments.
        // A null string writes an empty array. ASCII encoding turns each character outside 0 to
        // 127 into a question mark.
        list.SetFromIndex(position, value == null ? [] : System.Text.Encoding.ASCII.GetBytes(value));
#pragma warning restore CS8604 // Dereferenzierung eines möglichen NULL-Verweisarguments.
    }

    public static void SetArray(this ByteList list, int position, byte[] values)
    {
        list.SetFromIndex(position, values);
    }

    public static void SetByteArray(this ByteList list, int position, [NotNull] ByteArray other)
    {
        // Relies on ByteArray's explicit conversion to byte[] to get the bytes to write.
        list.SetFromIndex(position, (byte[])other!);
    }

    public static Failable<string> GetFunctionName(Type setType, int amount, Endian endian)
    {
        var functionName = string.Empty;

        if (setType == null)
            return new NotImplementedException($"GetFunctionName for type '{setType.Name}' and endian '{endian}' is not implemented.");
        else if (setType == typeof(int))
        {
            // Integer widths other than 4 and 3 are rejected here with their own message rather
            // than falling through.
            if (amount == 4)
                functionName = endian == Endian.Big ? nameof(SetIntBig) : nameof(SetInt);
            else if (amount == 3)
                functionName = endian == Endian.Big ? nameof(SetInt3ByteBig) : nameof(SetInt3Byte);
            else
                return new NotImplementedException($"GetFunctionName for int type of size {amount} is not implemented.");
        }
        else if (setType == typeof(short))
            functionName = endian == Endian.Big ? nameof(SetShortBig) : nameof(SetShort);
        else if (setType == typeof(ushort))
            functionName = endian == Endian.Big ? nameof(SetUShortBig) : nameof(SetUShort);
        else if (setType == typeof(ByteArray))
            functionName = nameof(SetByteArray);
        else if (setType == typeof(byte[]))
            functionName = nameof(SetArray);
        else if (setType == typeof(string))
            functionName = nameof(SetString);
        else if (setType == typeof(byte))
            functionName = nameof(SetByte);
        else
            return new NotImplementedException($"GetFunctionName for type '{setType.Name}' and endian '{endian}' is not implemented.");

        // Wraps the chosen name in a successful Failable; every failing branch has already
        // returned.
        return new(functionName);
    }
}
