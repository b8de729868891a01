/*
 * Pairs the integer and date parsers with text formatters, giving two-way converters for both
 * types.
 */
namespace NorleRo.Parsers
{
    public static class BaseSerializer
    {
        public static ISerializer<int> IntSerializer     { get; } = BaseTypeParser.IntParser.AsSerializer(i => $"{i}");
        public static ISerializer<DateTime> DateSerializer    { get; } = BaseTypeParser.DateParser.AsSerializer(i => i.ToShortDateString());
    }
}
