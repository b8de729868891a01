/*
 * Recognizes a bracketed block that opens on the current line and may span several lines, counting
 * open and close characters line by line until they balance. Both overloads apply the same rules;
 * the out overload also joins the lines and returns a callback that consumes them.
 */
namespace NorleRo.Parsers;

public class BracketMatcher : ITokenMatcher
{
    /// <summary>
    /// The first character opens and the last closes, so the default gives '[' and ']'.
    /// </summary>
    public string Brackets { get; init; } = "[]";

    // if false - '[' '[' or ']' ']' is forbidden
    public bool NestingAllowed { get; init; } = false;

    public bool IsMatch(ITextEnumerator input, out string text, out Func<ITextEnumerator> consume)
    {
        consume = () => input;
        text = "";

        List<string> lines = [];

        var open = Brackets.First();
        var close = Brackets.Last();

        int opens = 0;
        int closes = 0;

        foreach (var line in input.Peek())
        {
            lines.Add(line);
            opens += CountBrackets(line, open);
            closes += CountBrackets(line, close);

            // The block must open on its first line, so a first line without an open character
            // fails at once.
            if (opens == 0)
                return false;

            // A line such as "[[x]]" brings the open count to 2 and fails unless NestingAllowed is
            // set.
            if (opens > 1 && !NestingAllowed)
                return false;

            // With lines "[a" and "b]", the counts balance at 1 and 1 after two lines. The text
            // becomes "[a b]" and two lines are consumed.
            if (opens == closes)
                break;
        }

        if (opens != closes)
            return false;

        text = string.Join(" ", lines);
        consume = () => input.ConsumeLines(lines.Count);
        return true;
    }
    /// <summary>
    /// Checks the same lines as the overload that gathers the text and gives the same result.
    /// </summary>
    public bool IsMatch(ITextEnumerator input)
    {
        var open = Brackets.First();
        var close = Brackets.Last();

        int opens = 0;
        int closes = 0;

        foreach (var line in input.Peek())
        {
            opens += CountBrackets(line, open);
            closes += CountBrackets(line, close);

            if (opens == 0)
                return false;

            if (opens > 1 && !NestingAllowed)
                return false;

            if (opens == closes)
                return true;

        }
        return false;
    }

    int CountBrackets(string line, char c) => line.Sum(l => l == c ? 1 : 0);
}
