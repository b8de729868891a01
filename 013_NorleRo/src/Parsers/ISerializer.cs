/*
 * Text conversion where Serialize parses a string into a ParseResult and Deserialize prints the
 * value back.
 */
using NorleRo.Generics;
using NorleRo.Parsers.Languages.JSON;
using NorleRo.Reflexion;

namespace NorleRo.Parsers;

public interface ISerializer<TInput>
{
    ParseResult<TInput> Serialize(string input);
    string Deserialize(TInput input);
}
