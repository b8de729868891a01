/*
 * Offers string extension methods that run the shared date, integer and time parsers and return
 * null instead of an error message when parsing fails.
 */
namespace NorleRo.Parsers;

public static class BaseTypeParserExtensions
{
	public static DateTime? ParseDate( this string input ) {
		if(BaseTypeParser.DateParser.TryParse(input, out var value))
			return value;

		return null;
	}

	public static int? ParseInt( this string input ) {
		if(BaseTypeParser.IntParser.TryParse(input, out var value))
			return value;

		return null;
	}

    public static TimeSpan? ParseTime( this string input ) {
        if(BaseTypeParser.TimeParser.TryParse(input, out var value))
            return value;

        return null;
    }
}
