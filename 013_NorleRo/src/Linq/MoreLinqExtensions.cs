using NorleRo.Classes;
using NorleRo.Types.Integer;

namespace NorleRo.Linq;

public static class MoreLinqExtensions
{
    public static void ForEach<TValue>(this IEnumerable<TValue> self, Action<TValue> toDo)
    {
        foreach (var item in self.ToArray())
        {
            toDo(item);
        }
    }

    /// <summary>
    /// Yields chunks of count bytes. Chunks that are all 0xFF are skipped when skipFF is set. A
    /// shorter final chunk is yielded only if yieldRemainder is set and it is non-empty.
    /// </summary>
    public static IEnumerable<ByteArray> Batch(this ByteArray self, int count, bool skipFF = false, bool yieldRemainder = false)
    {
        var byteEnumerator = new ByteArrayEnumerator(self);
        while (byteEnumerator.TryTake(count, out var result))
        {
            if (skipFF && result.AllFF())
            {
                continue;
            }
            yield return result;
        }

        if (yieldRemainder)
        {
            if (byteEnumerator.Remainder.Length > 0)
            {
                yield return byteEnumerator.Remainder;
            }
        }
    }

    public static IEnumerable<IEnumerable<TType>> Batch<TType>(this IEnumerable<TType> self, int BatchSize, bool addRemainder = true) => new ConstantSizeBatcher() { AddRemainder = addRemainder, }.Batch(self, BatchSize);

    /// <summary>
    /// Appends fill until the sequence holds paddedSize items; a longer source is returned
    /// unchanged. For 3 items and paddedSize 5, two fills are appended, if AsRange yields the range
    /// 0 to 2 exclusive.
    /// </summary>
    public static IEnumerable<TType> Pad<TType>(this IEnumerable<TType> self, int paddedSize, TType fill)
    {
        var count = self.Count();
        if (count >= paddedSize)
        {
            return self;
        }
        var amountToPad = paddedSize - count;
        var fillCollection = (0, amountToPad).AsRange().Select(_ => fill);
        return self.Concat(fillCollection);
    }

    /// <summary>
    /// Takes an amount of elements from an IEnumerable with a start offset in a eroor safe way
    /// returns and empty IEnumerable if parameters for start and count are not contain within the collection
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    /// <param name="self"></param>
    /// <param name="start"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static IEnumerable<TType> Slice<TType>(this IEnumerable<TType> self, int start, int count)
    {
        try
        {
            // ToArray forces evaluation inside the try, so exceptions from a lazy source are
            // caught here. Skip and Take already accept out-of-range values without throwing.
            return self.Skip(start).Take(count).ToArray();
        }
        catch
        {
            return Enumerable.Empty<TType>();
        }
    }
}
