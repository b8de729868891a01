namespace NorleRo.Parsers.RazorPages;

public class RazorTextEnumerator : TextEnumerator
{
    public RazorTextEnumerator(IEnumerable<string> source)
        : base(triviaFilter(source))
    {

    }

    /// <summary>
    /// Some lines contain whitespace in front of the relevant content.
    /// Blank lines are skipped, and leading spaces and tabs are removed from every other line.
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public static IEnumerable<string> triviaFilter(IEnumerable<string> source)
    {
        foreach (var line in source)
        {
            if (line.Trim() != "")
            {
                // Spaces are trimmed first and then tabs, so a line starting with a tab followed
                // by a space keeps that space.
                yield return line.TrimStart(' ').TrimStart('\t');
            }
        }
    }
}
