/*
 * Finds a position in line-based text and returns it as a text enumerator, used as both the match
 * and the remainder, so the caller continues from the found line. Subclasses override the public
 * TryFind. The protected helpers walk forward one line at a time until a line equals the symbol,
 * ignoring case, in line mode, or until NextLineContains accepts it.
 */
using System.Linq;
using NorleRo.Parsers;

namespace NorleRo.Parsers;

public class PositionFinder : TextConsumer<ITextEnumerator>
{
    public virtual bool TryFind(ITextEnumerator input, out ITextEnumerator position)
    {
        position = input;
        // The default finds nothing, so TryConsume falls back to the base consumer.
        return false;
    }

    public string[] SearchSymbols { get; set; } = [];

    protected bool TryFindSymbol(ITextEnumerator input, string symbol, out ITextEnumerator position)
        => TryFind(input, symbol, false, out position);

    protected bool TryFindLine(ITextEnumerator input, string symbol, out ITextEnumerator position)
        => TryFind(input, symbol, true, out position);

    protected bool TryFind(ITextEnumerator input, string symbol, bool exact, out ITextEnumerator position)
    {
        var enumerate = input.GetRemainder();

        for (; enumerate.Any(); enumerate = enumerate.ConsumeLine())
        {
            // The NextLineContains check below runs in both modes, so line mode also stops where
            // that check matches.
            if (exact && enumerate.CurrentLine.Equals(symbol, StringComparison.CurrentCultureIgnoreCase))
            {
                position = enumerate;
                return true;
            }

            if (enumerate.NextLineContains(symbol))
            {
                position = enumerate;
                return true;
            }
        }

        position = enumerate;
        return false;
    }

    public override bool TryConsume(ITextEnumerator input, out ITextEnumerator match, out ITextEnumerator remainder)
    {
        if (TryFind(input, out match))
        {
            remainder = match;
            return true;
        }

        return base.TryConsume(input, out match, out remainder);
    }
}
