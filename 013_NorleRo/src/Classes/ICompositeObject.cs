/*
 * Defines enumerable containers accepting single or batched items; the recursive variant adds a
 * ContainsSomeMore flag.
 */
using System.Collections.Generic;

namespace NorleRo.Classes;

public interface ICompositeObject<TObj> : IEnumerable<TObj>
{
    void Add(TObj item);
    void Add(params TObj[] items);
}

public interface IRecursiveCompositeInterface<TInterface> : ICompositeObject<TInterface>
{
    bool ContainsSomeMore { get; }
}
