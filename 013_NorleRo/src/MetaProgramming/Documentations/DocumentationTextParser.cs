/*
 * Turns documentation text into a flat list of tokens with normalized depths. Lines are split,
 * blank ones dropped, and fed to _topicConsumer, which groups a start line and its continuation
 * lines into one token. Tokenize then maps each token's raw indentation width to a depth level,
 * which DocumentationBuilderState uses to place tokens in a tree.
 */
using System.Linq;
using System.Text.RegularExpressions;
using NorleRo.Formatters;
using NorleRo.Parsers;
using NorleRo.Types;

namespace NorleRo.MetaProgramming.Documentations;

public sealed class DocumentationTextParser
{
    /// <summary>
    /// A line whose first word is one of these starts a keyword token.
    /// </summary>
    static readonly string[] TopLevelKewords = ["public", "internal", "user"];
    static readonly string[] MarkdownHeaders = ["# ", "## ", "### "];

    class _topicConsumer : TextConsumer<DocumentToken>
    {
        /// <summary>
        /// Reads one token. A keyword line, a #name function line or a markdown header starts it.
        /// Any such line met after the start ends the token and is left for the next call; other
        /// lines are continuation text. A header token takes only its own line and keeps the
        /// default indentation of 0. If the first line starts nothing, the two-argument TryConsume
        /// overload decides the result.
        /// </summary>
        public override bool TryConsume(ITextEnumerator input, out DocumentToken match, out ITextEnumerator remainder)
        {
            match = null;
            input.CountIndentations(out var _);
            for (; input.Any(); input = input.ConsumeLine())
            {
                var indentation = input.CountIndentations(out var line);
                if (TopLevelKewords.IsMember(line.SplitTrimmed(" ")[0], out var keyword))
                {
                    if (match != null)
                        break;
                    match = new()
                    {
                        Keyword = keyword,
                        Indentation = indentation
                    };
                    line = line.TrimStart(keyword);
                }
                else if (line.StartsWithAny(MarkdownHeaders))
                {
                    if (match != null)
                        break;
                    line = StringFormater.TrimStart(line, MarkdownHeaders);
                    match = new()
                    {
                        Header = new()
                        {
                            Name = line
                        }
                    };
                    input = input.ConsumeLine();
                    break;
                }
                else if (line.StartsWith("#"))
                {
                    if (match != null)
                        break;
                    // Only the first #word is taken: "#embed [X]" gives keyword "embed" and leaves
                    // " [X]" for reference matching.
                    var m = Regex.Match(line, @"#(\w+)");
                    match = new()
                    {
                        Keyword = m.Value.TrimStart("#"),
                        Indentation = indentation,
                        IsFunction = true
                    };
                    line = line.Replace(m.Value, "");
                }
                // A plain line before any start line ends the scan with no token.
                if (match == null)
                    break;
                // A bracketed reference on a continuation line overrides an earlier one. Text
                // outside the brackets is appended to Text with no separator.
                if (TryMatchReferenceString(line, out var reference, out var rem))
                    match.Reference = reference;
                match.Text += rem;
            }
            if (match == null)
                return TryConsume(input, out remainder);

            remainder = input.GetRemainder();
            return true;
        }
        /// <summary>
        /// Takes the first bracketed span, non-greedily, and trims spaces inside it: "a [ Foo.Bar ]
        /// b" gives reference "Foo.Bar" and remainder "a  b".
        /// </summary>
        bool TryMatchReferenceString(string line, out string reference, out string remainder)
        {
            var m = Regex.Match(line, @"\[\s*(.*?)\s*\]"); // If you want non greedy value 
            if (m.Success)
            {
                remainder = line.Replace(m.Value, "");
                if (m.Groups.Count == 2)
                {
                    reference = m.Groups[1].Value;
                    return true;
                }
            }
            reference = null;
            remainder = line;
            return false;
        }

    }
    /// <summary>
    /// Splits on \n, drops whitespace-only lines and trims a trailing \r, so both line-ending
    /// styles work.
    /// </summary>
    static IEnumerable<string> iterate(string documentation)
    {
        foreach (var str in documentation.Split("\n"))
        {
            if (str.Trim() != "")
                yield return str.TrimEnd('\r');
        }
    }
    public static ITextEnumerator iterator(string documentation) => new TextEnumerator(iterate(documentation));
    /// <summary>
    /// Each raw indentation width keeps the level it was first given. The first token's width
    /// becomes level 0, and the tracked width becomes 0. A known width reuses its level. An unseen
    /// width greater than the tracked width goes one level deeper, and any other unseen width goes
    /// one level up. Example: widths 2, 6, 10, 6, 4 give levels 0, 1, 2, 1, 0.
    /// </summary>
    public static List<DocumentToken> Tokenize(string markdown)
    {
        var result = new List<DocumentToken>();

        var iterator = DocumentationTextParser.iterator(markdown);
        var index = new Dictionary<int, int>();
        int indentation = 0;
        int counter = 0;
        var consumer = new _topicConsumer();

        while (iterator.Any())
        {
            if (consumer.TryConsume(iterator, out var token, out iterator))
            {
                result.Add(token);
                if (index.Count == 0)
                {
                    index.Add(token.Indentation, 0);
                    token.Indentation = 0;
                    indentation = token.Indentation;
                }
                else if (index.TryGetValue(token.Indentation, out var id))
                {
                    indentation = token.Indentation;
                    counter = id;
                    token.Indentation = id;
                }
                else
                {
                    if (token.Indentation > indentation)
                    {
                        indentation = token.Indentation;
                        counter += 1;
                        index.Add(token.Indentation, counter);
                    }
                    else
                    {
                        counter -= 1;
                        indentation = token.Indentation;
                        index.Add(token.Indentation, counter);
                    }
                    token.Indentation = counter;
                }

            }
            else
                iterator = iterator.ConsumeLine();
        }

        return result;
    }
}
