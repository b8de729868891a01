/*
 * Optional-style contract that may expose an inner exception, which can be null.
 */
using NorleRo.Generics;

namespace NorleRo.Classes;

public interface IAggregateException : IOptional
{
    public Exception? InnerException { get; }
}
