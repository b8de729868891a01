/*
 * Matches a one-line key/value declaration split on DeclarationChar. The line is accepted only
 * when it is terminated, or MustTerminate is off, and the key or the value passes a
 * caller-supplied predicate. On success the returned callback consumes that single line.
 */
using System.IO.Compression;
using System.Security;

namespace NorleRo.Parsers;

public class DeclarationMatcher : ITokenMatcher
{
    public char DeclarationChar { get; init; } = '=';

    public bool MustTerminate { get; init; } = true;

    /// <summary>
    /// Both predicates reject everything by default, so a caller must set at least one of them for
    /// any match.
    /// </summary>
    public Predicate<string> MatchValue { get; init; } = _ => false;
    public Predicate<string> MatchKey { get; init; } = _ => false;




    // declaration must end with ';'
    protected virtual bool declarationEnds(string line)
        => line.EndsWith(";");

    public bool IsMatch(ITextEnumerator input, out MatchToken match, out Func<ITextEnumerator> consume)
    {
        consume = () => input;
        match = default;

        if (IsMatch(input.CurrentLine, out match))
        {
            if (declarationEnds(input.CurrentLine) || !MustTerminate)
                if (MatchKey(match.Key) || MatchValue(match.Value))
                {
                    consume = () => input.ConsumeLine();
                    return true;
                }
        }

        return false;
    }

    public virtual bool IsMatch(string line, out MatchToken match)
    {
        var splits = line.Split(DeclarationChar);
        if (splits.Length > 1)
        {
            // The key is the text before the first separator, left untrimmed; the rest is rejoined
            // and trimmed. So "a = b=c;" gives key "a " and value "b=c;".
            match = new(splits[0], string.Join(DeclarationChar, splits.Skip(1)).Trim());
            return true;
        }

        match = null;
        return false;
    }
    public bool IsMatch(ITextEnumerator input)
        => IsMatch(input, out var _);

    public bool IsMatch(ITextEnumerator input, out MatchToken match)
        => IsMatch(input, out match, out var _);
}

public record MatchToken(string Key, string Value);
