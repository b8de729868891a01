/*
 * Reads and writes launch settings as a small text file of name = value lines. Parsing walks the
 * input one line at a time and skips lines starting with //. It sets ShowLogWindow only when the
 * value parses as true or false, so unknown names and bad values keep the defaults. Writing emits
 * three comment lines, a blank line and the ShowLogWindow assignment.
 */
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Parsers;

namespace DallaDex.FileSystem;
public class LaunchSettingsFile : FileSerializer<LaunchSettings>
{
    const string COMMENT = "//";
    const string ASSIGNMENT = "=";
    const char PADDING = ' ';
    protected override bool TryConsume(ITextEnumerator input, out LaunchSettings match)
    {
        match = new();
        while (input.Any())
        {
            if (!input.CurrentLine.StartsWith(COMMENT) && input.TrySplitAssignment(ASSIGNMENT, out var name, out var value))
            {
                // This is a prefix match, so any name that begins with ShowLogWindow is also
                // accepted.
                if (name.StartsWith(nameof(LaunchSettings.ShowLogWindow)))
                {
                    if (PrimitiveParsers.IsTrueOrFalse(value, out var open))
                    {
                        match.ShowLogWindow = open;
                    }
                }
            }
            // The input advances on every line, matched or not, so the loop ends once the input is
            // used up.
            input = input.ConsumeLine();
        }
        // The method succeeds even when no setting was found, returning a LaunchSettings with
        // defaults.
        return true;
    }
    protected override string serialize(LaunchSettings input) => string.Join("\n"
        , "// This is a comment"
        , "// Configure application settings on launch"
        , "// Application must be restarted to see changes"
        , ""
        , assign(nameof(LaunchSettings.ShowLogWindow), input.ShowLogWindow.ToString()));

    string assign(string name, string value) => $"{name}{PADDING}{ASSIGNMENT}{PADDING}{value}";

}
