/*
 * Turns lines of Markdown into a flat array of elements in one pass. TryConsume walks the input
 * line by line and adds code fences, titles, quotes and rules to the list as soon as it meets
 * them. Any other non-blank line is collected into a pending paragraph, which is flushed when a
 * different kind of line, a blank line or the end of input arrives. The add helper and the
 * blank-line branch share the elements list: each element enters with Terminated false, and only a
 * blank line or the end of input sets the flag on the latest one. The loop consumes the whole
 * input, so the method always returns true.
 */
using static NorleRo.Parsers.MD.Markdown;

namespace NorleRo.Parsers.MD;

/// <summary>
/// Reads the block forms MarkdownPrinter writes: "#".."###" titles (a closing run of '#' is
/// dropped), "> " quotes, "---" lines, ``` code fences, and paragraphs, where a paragraph wrapped
/// in "**" or "*" is a highlight. A blank line ends an element; an element that the next one
/// follows without a blank line is not terminated.
/// </summary>
public class MarkdownTokenizer : TextConsumer<Element[]>
{
    public override bool TryConsume(ITextEnumerator input, out Element[] match, out ITextEnumerator remainder)
    {
        var elements = new List<Element>();
        var paragraph = new List<string>();

        void add(Element element)
        {
            element.Terminated = false;
            elements.Add(element);
        }
        void endParagraph()
        {
            if (paragraph.Count == 0)
                return;
            // Paragraph lines were stored trimmed, so indentation inside a paragraph is lost: the
            // lines "a" and " b" become "a\nb".
            var text = string.Join("\n", paragraph);
            paragraph.Clear();
            // The length checks keep bare markers from becoming empty highlights. "**x**" (length
            // 5) gives Hightlight2 "x". "****" (length 4) fails the first test but passes the
            // second, giving Hightlight1 "**".
            add(text.Length > 4 && text.StartsWith("**") && text.EndsWith("**")
                ? new Element { Kind = Token.Hightlight2, Text = text[2..^2] }
                : text.Length > 2 && text.StartsWith('*') && text.EndsWith('*')
                    ? new Element { Kind = Token.Hightlight1, Text = text[1..^1] }
                    : new Element { Kind = Token.Text, Text = text });
        }

        while (input.Any())
        {
            var line = input.CurrentLine.TrimEnd('\r');
            var trimmed = line.Trim();
            if (trimmed.StartsWith("```"))
            {
                endParagraph();
                var code = new List<string>();
                var first = trimmed[3..];
                // A fence closed on its own line ("```x```") holds one line of code.
                if (first.EndsWith("```") && first.Length >= 3)
                    code.Add(first[..^3]);
                else
                {
                    if (first.Length > 0)
                        code.Add(first);
                    // On a closing line this loop breaks without consuming it, so the ConsumeLine
                    // at the bottom of the outer loop is what steps past the fence.
                    for (input = input.ConsumeLine(); input.Any(); input = input.ConsumeLine())
                    {
                        var codeLine = input.CurrentLine.TrimEnd('\r');
                        // Any line that ends in ``` closes the block, even with text before it: "x
                        // = 1```" adds "x = 1" as the last code line.
                        if (codeLine.TrimEnd().EndsWith("```"))
                        {
                            var last = codeLine.TrimEnd()[..^3];
                            if (last.Length > 0)
                                code.Add(last);
                            break;
                        }
                        code.Add(codeLine);
                    }
                }
                add(new Code { Text = string.Join("\n", code), Block = code.ToArray() });
            }
            else if (trimmed.Length == 0)
            {
                endParagraph();
                if (elements.Count > 0)
                    elements[^1].Terminated = true;
            }
            else if (trimmed.StartsWith('#'))
            {
                endParagraph();
                // The level counts only the leading '#' characters, and four or more fall to
                // Title3. Trim('#') also strips a trailing run, so "## A ##" gives Title2 "A".
                var level = trimmed.TakeWhile(c => c == '#').Count();
                var text = trimmed.Trim('#').Trim();
                add(new Element { Kind = level switch { 1 => Token.Title1, 2 => Token.Title2, _ => Token.Title3 }, Text = text });
            }
            else if (trimmed.StartsWith('>'))
            {
                endParagraph();
                add(new Element { Kind = Token.Quote, Text = trimmed[1..].TrimStart() });
            }
            else if (trimmed.Length >= 3 && trimmed.All(c => c == '-'))
            {
                endParagraph();
                add(new Element { Kind = Token.Line });
            }
            else
                paragraph.Add(trimmed);

            input = input.ConsumeLine();
        }
        endParagraph();
        if (elements.Count > 0)
            elements[^1].Terminated = true;

        match = elements.ToArray();
        remainder = input.GetRemainder();
        return true;
    }
}
