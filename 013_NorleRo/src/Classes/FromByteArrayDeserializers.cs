/*
 * Reads integers from ByteArray values, building them byte by byte in little-endian order after
 * reversing big-endian input.
 */
namespace NorleRo.Classes;

public static class FromByteArrayDeserializers
{
    /// <summary>
    /// BitConverter uses the machine's byte order and needs at least four bytes.
    /// </summary>
    public static int ToIntTest(this ByteArray value) =>
        BitConverter.ToInt32(value.Span);

    public static int ToInt(this ByteArray value, Endian endian = Endian.Little)
    {
        // The whole array is reversed, so a longer input uses its last four original bytes.
        // Example: big-endian [0x01, 0x02] becomes [0x02, 0x01] and yields 0x0102 = 258. Shorter
        // input fills only the low bytes, and an empty one gives 0.
        if (endian == Endian.Big)
            value = value.Reverse().ToArray();

        int result = 0;
        for (int i = 0; ((i < 4) && (i < value.Length)); i++)
            result += (value[i] << (i * 8));
        return result;
    }

    public static short ToShort(this ByteArray value, Endian endian = Endian.Little)
    {
        if (endian == Endian.Big)
        {
            var list = value.Edit();
            // Fixing the length at two before reversing puts the last of those two bytes first,
            // whatever the input length.
            list.SetLength(2, null);
            value = list.Reverse();
        }

        short result = 0;
        for (int i = 0; ((i < 2) && (i < value.Length)); i++)
            result += (short)(value[i] << (i * 8));
        return result;
    }
}
