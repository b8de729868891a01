using System.Text;

namespace NorleRo.Parsers.C;

/// <summary>
/// Enumerates C source with its comments removed ("//" to the end of the line and "/* */", also
/// across lines), so the tokenizers see code only. Every line stays, so line offsets still count
/// from the original file; text inside string and character literals is kept as it is.
/// </summary>
public class CTextEnumerator : TextEnumerator
{
    public CTextEnumerator(IEnumerable<string> source) : base(withoutComments(source))
    {
    }

    private static IEnumerable<string> withoutComments(IEnumerable<string> source)
    {
        bool inBlock = false;
        foreach (var line in source)
        {
            var code = new StringBuilder();
            char? literal = null;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                char next = i + 1 < line.Length ? line[i + 1] : '\0';
                if (inBlock)
                {
                    if (c == '*' && next == '/')
                    {
                        inBlock = false;
                        i++;
                    }
                    continue;
                }
                if (literal != null)
                {
                    code.Append(c);
                    if (c == '\\' && i + 1 < line.Length)
                        code.Append(line[++i]);
                    else if (c == literal)
                        literal = null;
                    continue;
                }
                if (c == '/' && next == '/')
                    break;
                if (c == '/' && next == '*')
                {
                    inBlock = true;
                    i++;
                    continue;
                }
                if (c == '"' || c == '\'')
                    literal = c;
                code.Append(c);
            }
            yield return code.ToString().TrimEnd();
        }
    }
}
