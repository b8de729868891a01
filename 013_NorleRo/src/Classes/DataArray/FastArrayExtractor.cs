/*
 * Reads fixed-width integers, bytes, byte copies and strings out of a ByteArray at a given offset,
 * in little- or big-endian order. GetFunctionName maps a value type, byte width and Endian to the
 * name of the matching reader method here. Offsets are not checked, so reading past the end fails
 * in the span indexer.
 */
namespace NorleRo.Classes.DataArray;

public static class FastArrayExtractor
{
    /// <summary>
    /// Uses BitConverter, so the byte order is that of the running machine rather than a fixed one.
    /// </summary>
    public static int ToInt(in ByteArray arr, int position)
    { 
        return BitConverter.ToInt32(arr.Span.Slice(position, 4));
    }

    /// <summary>
    /// Most significant byte first: bytes 01 02 03 04 give 0x01020304.
    /// </summary>
    public static int ToIntBig(in ByteArray arr, int position)
    { 
        return (arr.Span[position] << 24) | (arr.Span[position + 1] << 16) | (arr.Span[position + 2] << 8) | (arr.Span[position + 3] << 0);
    }

    /// <summary>
    /// Least significant byte first, with no sign extension: bytes FF FF FF give 16777215, never
    /// -1.
    /// </summary>
    public static int ToInt3Byte(in ByteArray arr, int position)
    { 
        return arr.Span[position] | (arr.Span[position + 1] << 8) | (arr.Span[position + 2] << 16);
    }

    public static int ToInt3ByteBig(in ByteArray arr, int position)
    { 
        return arr.Span[position + 2] | (arr.Span[position + 1] << 8) | (arr.Span[position] << 16);
    }

    public static short ToShort(in ByteArray arr, int position)
    { 
        // The cast keeps the low 16 bits, so bytes FF FF give -1 here and 65535 in ToUShort.
        return (short)(arr.Span[position] | (arr.Span[position + 1] << 8));
    }

    public static short ToShortBig(in ByteArray arr, int position)
    { 
        return (short)(arr.Span[position + 1] | (arr.Span[position] << 8));
    }

    public static ushort ToUShort(in ByteArray arr, int position)
    { 
        return (ushort)(arr.Span[position] | (arr.Span[position + 1] << 8));
    }

    public static ushort ToUShortBig(in ByteArray arr, int position)
    { 
        return (ushort)(arr.Span[position + 1] | (arr.Span[position] << 8));
    }

    public static byte ToByte(in ByteArray arr, int position)
    { 
        return arr.Span[position];
    }

    public static byte[] ToArray(in ByteArray arr, int position, int count)
    { 
        return arr.Span.Slice(position, count).ToArray();
    }
    
    public static string ToString(in ByteArray arr, int position, int count)
    { 
        return arr.Slice(position, count).ToAnsiString(true);
    }

    /// <summary>
    /// Integers resolve only for widths 4 and 3; any other width falls through to the
    /// NotImplementedException at the end. The short, ushort and byte branches ignore the width,
    /// and the byte branch ignores the endian too.
    /// </summary>
    public static Failable<string> GetFunctionName(Type returnType, int amount, Endian endian)
    {
        if (returnType == null)
            return new NotImplementedException($"GetFunctionName for type '{returnType.Name}' and amount '{amount}' is not implemented.");
        else if (returnType == typeof(int))
        {
            if (amount == 4)
                return endian == Endian.Big ? nameof(ToIntBig) : nameof(ToInt);
            else if (amount == 3)
                return endian == Endian.Big ? nameof(ToInt3ByteBig) : nameof(ToInt3Byte);
        }
        else if (returnType == typeof(short))
            return endian == Endian.Big ? nameof(ToShortBig) : nameof(ToShort);
        else if (returnType == typeof(ushort))
            return endian == Endian.Big ? nameof(ToUShortBig) : nameof(ToUShort);
        else if (returnType == typeof(byte))
            return nameof(ToByte);
        return new NotImplementedException($"GetFunctionName for type '{returnType.Name}' and amount '{amount}' is not implemented.");
    }
}
