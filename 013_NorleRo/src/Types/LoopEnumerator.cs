using System.Collections;
using System.Collections.Generic;

namespace NorleRo.Types;

/// <summary>
/// Asks its functions on every call, so it follows a source that changes while it is walked;
/// enumerating hands out Next while CanNext, at most as many times as there were elements.
/// </summary>
public class LoopEnumerator<TType> : ILoopEnumerable<TType>
{
    private readonly Func<bool> canNext;
    private readonly Func<TType> next;
    private readonly Func<int> elementCount;

    public LoopEnumerator(Func<bool> canNext, Func<TType> next, Func<int> elementCount)
    {
        this.canNext = canNext;
        this.next = next;
        this.elementCount = elementCount;
    }

    public int ElementCount => elementCount();
    public TType Next => next();
    public bool CanNext => canNext();

    public IEnumerator<TType> GetEnumerator()
    {
        for (int i = 0, count = ElementCount; i < count && CanNext; i++)
            yield return Next;
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
