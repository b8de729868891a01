/*
 * Optional value holder that can be set or cleared and reports changes.
 */
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

public interface IVoidable<TValue> : ICanChange, IOptional<TValue>
{
    void Set(TValue value);
    void Clear();
}
