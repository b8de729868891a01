/*
 * Accepts input when any child matcher accepts it, and never when Matchers is empty; the consume
 * callback always advances exactly one line.
 */
namespace NorleRo.Parsers;

public class MatcherComposite : ITokenMatcher
{
    public virtual ITokenMatcher[] Matchers { get; init; } = [];

    public virtual bool IsMatch(ITextEnumerator input, out Func<ITextEnumerator> consume)
    {
        consume = () => input.ConsumeLine();
        return Matchers.Any(m => m.IsMatch(input));
    }

    public virtual bool IsMatch(ITextEnumerator input) => IsMatch(input, out var _);
}
