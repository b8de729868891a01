/*
 * GetEnumerator builds a text enumerator from strings; TryConsume reads it and, on success,
 * returns the remaining input, and the generic form also returns what matched.
 */
using System.Reactive;

namespace NorleRo.Parsers;

public interface ITextConsumer
{
    ITextEnumerator GetEnumerator(IEnumerable<string> input);
    bool TryConsume(ITextEnumerator input, out ITextEnumerator remainder);
}

public interface ITextConsumer<TOutput> : ITextConsumer
{
    bool TryConsume(ITextEnumerator input, out TOutput match, out ITextEnumerator remainder);
}
