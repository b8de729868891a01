/*
 * Walks an array snapshot of a sequence in steps, so callers can inspect a fixed-size window
 * before deciding how far to move. index is the only state. CanYield reads without moving,
 * MoveNext advances, and YieldRemainder drains what is left.
 */
using System.Collections;

namespace NorleRo.Classes;
using NorleRo.Linq;

public static class WindowedIterator
{
    public static WindowedIterator<T> Create<T>(IEnumerable<T> source)
    {
        return new WindowedIterator<T>(source);
    }
}

public sealed class WindowedIterator<T>(IEnumerable<T> source)
{
    private readonly T[] source = source.ToArray();
    private int index = 0;
    /// <summary>
    /// Throws when index is at or past the end.
    /// </summary>
    public T Current => source[index];
    
    public int Remaining => source.Length - index;

    public bool Finished => Remaining == 0;

    /// <summary>
    /// The window is a copy of the next count items. index does not move, and window is null when
    /// too few remain.
    /// </summary>
    public bool CanYield(int count, out T[] window)
    {
        if( Remaining >= count )
        {
            window = source.Slice(index, count).ToArray();
            return true;
        }
        window = null;
        return false;
    }
    
    /// <summary>
    /// index is not clamped: moving further than Remaining leaves Remaining negative and Finished
    /// false.
    /// </summary>
    public int MoveNext(uint count = 1) => index += (int)count;
    public IEnumerable<T> YieldRemainder()
    {
        for( int i = index; i < source.Length; i++)
            yield return source[i];

        // Runs only after enumeration reaches the end, so a partly read remainder leaves index
        // where it was.
        index = source.Length;
    }
}
