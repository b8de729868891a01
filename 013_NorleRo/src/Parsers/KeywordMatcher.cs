/*
 * Finds the first keyword in Keywords, in array order, that passes a line test and returns it with
 * the rest of the line. A small helper tests the first peeked line with a predicate.
 */
namespace NorleRo.Parsers;

public class KeywordMatcher : ITokenMatcher
{
    public string[] Keywords { get; init; } = [];

    public bool AtStart { get; init; } = false;
    public bool IsSingle { get; init; } = false;

    public virtual bool IsMatch(ITextEnumerator input, out MatchToken token)
        => IsMatch(input.CurrentLine, out token);

    public bool IsMatch(string input, out MatchToken token)
    {
        token = null;

        // By default the keyword must be followed by a space. AtStart switches to a prefix test,
        // and IsSingle overrides both and requires the trimmed line to equal the keyword.
        Func<string, string, bool> cond = (line, key) => line.Contains(key + " ");

        if(AtStart)
            cond = (line, key) => line.StartsWith(key);

        if(IsSingle)
            cond = (line, key) => line.Trim() == key;
        
        if (MatchKeyword(input, cond, out var key))
            token = new(key, input.Replace(key, string.Empty));

        return token != null;
    }

    public bool IsMatch(ITextEnumerator input)
        => IsMatch(input, out var _);

    private bool MatchKeyword(string line, Func<string, string, bool> isMatch, out string keyword)
    {
        foreach (var key in Keywords)
        {
            if (isMatch(line, key))
            {
                keyword = key;
                return true;
            }
        }

        keyword = "";
        return false;
    }
}

public sealed class TokenMatcherUtil
{
    public bool MatchNextLine(ITextEnumerator input, Predicate<string> checkNext)
    {
        if (input.Peek().FirstOrDefault() is not string currentLine)
        {
            return false;
        }

        return checkNext(currentLine);
    }
}
