/*
 * Combines a parser and a string converter into one two-way converter: Serialize runs the parser
 * on text and Deserialize formats a value with the converter. TrySerialize splits the parse result
 * into a bool and an out value, leaving the default Value on failure.
 */
namespace NorleRo.Parsers;

public interface ISerializer<TType>
{
    public Parser<TType>       Parser     { get; init; }
    public StringConverter<TType> StringCast { get; init; }

    public string      Deserialize( TType     input );
    public ParseResult<TType> Serialize( string input );
}

public record Serializer<TType>( Parser<TType> Parser, StringConverter<TType> StringCast ) : ISerializer<TType>
{
    public string Deserialize(TType input) => StringCast(input);
    public ParseResult<TType> Serialize(string input) => Parser(input);
}

public static class SerialiserExtensions
{
    public static ISerializer<TType> AsSerializer<TType>( this Parser<TType> self, StringConverter<TType> toString ) {
        return new Serializer<TType>( self, toString );
    }

    public static bool TrySerialize<TResult>(this ISerializer<TResult> self, string input, out TResult result) {

        var res = self.Serialize(input);
        result = res.Value;

        return res;
    }
}
