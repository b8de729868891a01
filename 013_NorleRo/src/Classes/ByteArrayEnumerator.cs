/*
 * Hands out a ByteArray in consecutive slices from a moving index, with Try and enumerable helpers
 * that take fixed-size chunks only while they fit. A failed Take marks the enumerator Finished and
 * returns a new ByteArray of the requested size without moving the index, so callers check CanTake
 * or use TryTake.
 */
namespace NorleRo.Classes;

public static class ByteArrayEnumeratorExtensions
{
    public static bool TryTake(this IArrayEnumerator self, int byteCount, out ByteArray Slice)
    {
        Slice = default;
        if (self.CanTake(byteCount))
        {
            Slice = self.Take(byteCount);
            return true;
        }

        return false;
    }

    public static bool TryTake(this BitArrayEnumerator self, int bitCount, out int value)
    {
        value = 0;
        if (self.CanTake(bitCount))
        {
            value = self.Take(bitCount);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Stops at the first chunk that does not fit, so a tail shorter than ByteCount is never
    /// yielded.
    /// </summary>
    public static IEnumerable<ByteArray> AsEnumerable(this IArrayEnumerator self, int ByteCount)
    {
        while (self.TryTake(ByteCount, out var value))
            yield return value;
    }
}

public class ByteArrayEnumerator(ByteArray data) : IArrayEnumerator
{
    private readonly ByteArray data = data;
    private int Length = data.Length;
    private int byteIndex;

    public bool Finished { get; private set; }

    public ByteArray Remainder => data.Slice(byteIndex, Length - byteIndex);

    /// <summary>
    /// A count of zero always fits.
    /// </summary>
    public bool CanTake(int byteCount) =>
        byteIndex + byteCount <= Length;

    /// <summary>
    /// position counts from the current index, so 0 peeks the byte the next Take would return
    /// first.
    /// </summary>
    public bool TryPeek(int position, out byte value)
    {
        if (CanTake(position + 1))
        {
            value = data[byteIndex + position];
            return true;
        }

        value = 0;
        return false;
    }

    public ByteArray Take(int byteCount)
    {
        if (CanTake(byteCount))
        {
            var taken = slice(byteCount);
            byteIndex += byteCount;
            return taken;
        }
        else
        {
            Finished = true;
            return new ByteArray(byteCount);
        }
    }

    private ByteArray slice(int count) =>
        data.Slice(byteIndex, count);
}
