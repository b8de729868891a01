/*
 * Extends enumeration with an element count, a Next value and CanNext check.
 */
using System.Collections.Generic;

namespace NorleRo.Types;

public interface ILoopEnumerable<TType> : IEnumerable<TType>
{
    int ElementCount { get; }
    TType Next { get; }
    bool CanNext { get; }
}
