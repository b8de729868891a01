/*
 * Splits a line at the first assignment separator, taking it either from a plain string or from an
 * enumerator's current line; both overloads follow the same rules.
 */
namespace NorleRo.Parsers;

public static class ITextMatchExtensinons
{


    public static bool TrySplitAssignment(string input, string asignmentKey, out string left, out string right)
    {
        // Empty pieces are dropped and every piece is trimmed. So "=x" yields a single piece and
        // fails, while "a = b = c" gives left "a" and right "b=c".
        var res = input.Split(asignmentKey, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (res.Length == 2)
        {
            left = res[0];
            right = res[1];
            return true;
        }

        if (res.Length > 2)
        {
            left = res[0];
            right = string.Join(asignmentKey, res.Skip(1));
            return true;
        }

        left = default;
        right = default;
        return false;
    }
    public static bool TrySplitAssignment(this ITextEnumerator input, string asignmentKey, out string left, out string right)
    {
        var str = input.CurrentLine;

        var res = str.Split(asignmentKey, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (res.Length == 2)
        {
            left = res[0];
            right = res[1];
            return true;
        }

        if (res.Length > 2)
        {
            left = res[0];
            right = string.Join(asignmentKey, res.Skip(1));
            return true;
        }

        left = default;
        right = default;
        return false;
    }
}
