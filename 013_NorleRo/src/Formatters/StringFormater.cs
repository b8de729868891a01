/*
 * String helpers for indentation, substring removal, keyword stripping and padding.
 */
namespace NorleRo.Formatters;

public static class StringFormater
{
    /// <summary>
    /// Prefixes every line, including empty ones: "a\nb" with two spaces gives "  a\n  b".
    /// </summary>
    public static string AddIndentation(this string self, string indentationString)
    => indentationString + string.Join("\n" + indentationString, self.Split("\n", StringSplitOptions.None));

    public static string RemoveSubstring(this string self, string substring) => self.Replace(substring, string.Empty);

    /// <summary>
    /// Each keyword is tried once, in the given order, and whitespace is trimmed only before and
    /// after the loop, not between keywords. So "public static x" with ["public","static"] leaves "
    /// static x" after the first removal, misses "static", and returns "static x".
    /// </summary>
    public static string TrimStart(this string self, params string[] Keywords)
    {
        self = self.TrimStart();

        foreach (var keyword in Keywords)
        {
            if(self.StartsWith( keyword ))
            {
                self = self.Substring(keyword.Length);
            }
        }

        self = self.TrimStart();



        return self;
    }

    /// <summary>
    /// Pads every string with spaces to one more than the longest length; an empty input makes Max
    /// throw InvalidOperationException.
    /// </summary>
    public static IEnumerable<string> NormalizeLength(this IEnumerable<string> self)
    {
        var maxLength = self.Max(s => s.Length) + 1;

        Func<string, string> normalize = (text) =>
        {
            var padding = new string(' ', maxLength - text.Length );

            return text + padding;
        };

        return self.Select( normalize );
    }
}
