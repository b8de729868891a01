/*
 * Supplies indentation helpers for reading YAML-like text through a text enumerator. ConsumeScope
 * takes a line ending in a colon as a key. It collects every following line indented deeper than
 * the key, strips the key's indentation from each, and stops at the first line at or above the
 * key's level.
 */
using System.Collections.Generic;
using System.Linq;
using NorleRo.Classes;

namespace NorleRo.Parsers;

public class YMLConsumer<TValue> : TextConsumer<TValue>
{
    /// <param name="remainder">beginning of next after scope</param>
    protected bool ConsumeScope(ITextEnumerator input, out scope Scope, out ITextEnumerator remainder)
    {
        remainder = input;
        Scope     = new scope("", Array.Empty<string>());

        if (!input.CurrentLine.TrimEnd().EndsWith(":"))
        {
            remainder = input;
            return false;
        }

        var indent = countIndentations(input.CurrentLine, out var trimmed);
        var key    = trimmed.Trim().TrimEnd(':');

        var scope   = new List<string>();
        var scopeOf = input.GetRemainder().ConsumeLine();

        while (scopeOf.Any())
        {
            var nextIndent = countIndentations(scopeOf.CurrentLine, out trimmed);

            // Only spaces count as indentation, and a blank line counts as zero, so it ends the
            // scope.
            if (nextIndent <= indent)
                break;

            // Only the key's own indentation is removed, so under "  a:" the line "    b: 1"
            // becomes "  b: 1", keeping its depth relative to the key.
            scope.Add(stripIndentation(scopeOf.CurrentLine, indent));

            scopeOf = scopeOf.ConsumeLine();
        }

        Scope = new scope(key, scope.ToArray());

        // A key with no deeper lines fails, with the remainder left at the key line.
        if (scope.Any())
        {
            remainder = scopeOf.GetRemainder();
            return true;
        }

        return false;
    }

    private string stripIndentation(string line, int count)
    {
        var value = line;

        while (count-- > 0)
        {
            if (value.StartsWith(' '))
                value = value.Substring(1);
        }

        return value;
    }

    protected int countIndentations(string line, out string trimmed)
    {
        trimmed = line;
        var count = 0;

        while (trimmed.StartsWith(' '))
        {
            trimmed = trimmed.Substring(1);
            count++;
        }

        return count;
    }

    protected record scope(string Key, string[] values);
}
