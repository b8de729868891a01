/*
 * Checks whether an enumerator's text matches a token.
 */
using NorleRo.SourceGenerators;
using NorleRo.StringFormating;

namespace NorleRo.Parsers;

public interface ITokenMatcher
{
    bool IsMatch(ITextEnumerator input);
}
