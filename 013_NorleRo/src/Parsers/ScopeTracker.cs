/*
 * Counts block openings and closings line by line so a block, such as a Delphi begin/end body, can
 * be cut out of a text enumerator. The running depth lives in the tracker, and nothing here resets
 * it, so one instance carries its count across GetNextScope calls.
 */
using NorleRo.Extensions;
using NorleRo.Linq;

namespace NorleRo.Parsers;

public static class ScopeTrackerExtensions
{
    /// <summary>
    /// Skips lines until a scope is open, then copies lines until every opened scope is closed.
    /// The first loop runs at least once, so the first line is always consumed. Both loops stop
    /// where the text ends.
    /// </summary>
    public static void GetNextScope(this ScopeTracker self, ITextEnumerator input,
        out IEnumerable<string> scope, out ITextEnumerator remainder)
    {
        var content = new List<string>();

        do
        {
            // With ScopeHasStarted false, no line in this first loop is copied, including the
            // opening line; with it true, every line read here is copied.
            if (self.ScopeHasStarted)
                content.Add(input.CurrentLine);

            self.Track(input.CurrentLine);
            input = input.ConsumeLine();
        } while (!self.NeedsClosing && input.Any());

        while (self.NeedsClosing && input.Any())
        {
            content.Add(input.CurrentLine);

            self.Track(input.CurrentLine);
            input = input.ConsumeLine();
        }

        scope     = content;
        remainder = input.GetRemainder();
    }
}

public class ScopeTracker
{
    public static ScopeTracker Delphi(bool hasStarted)
    {
        return new ScopeTracker()
        {
            ScopeBegin = line =>
                delphiBegin.Any(b => line.StartsWith(b)) ||
                delphiBegin.MatchesAny(line, true),
            ScopeEnd           = line => line.Equals("end") || line.Contains("end;"),
            ScopeHasStarted    = hasStarted,
        };
    }

    private static string[] delphiBegin = new[]
    {
        "begin",
        "try",
        "case",
    };

    /// <summary>
    /// Null until a begin or end line is seen. With ScopeHasStarted, the first begin counts as 2,
    /// so its matching end leaves 1 and the scope stays open until one more end.
    /// </summary>
    private int? opendCount = null;
    public bool ScopeHasStarted { get; set; } = true;

    public required Predicate<string> ScopeBegin = (_) => false;
    public required Predicate<string> ScopeEnd   = (_) => false;

    public void Track(string line)
    {
        if (ScopeBegin(line))
        {
            if (!opendCount.HasValue)
                opendCount = ScopeHasStarted ? 2 : 1;
            else
                opendCount = opendCount + 1;

            // A begin line is never also checked as an end, so "begin ... end;" on one line only
            // opens.
            return;
        }

        if (ScopeEnd(line))
        {
            if (!opendCount.HasValue)
                opendCount = 0;
            else
                opendCount = opendCount - 1;
        }
    }

    private bool opened
    {
        get
        {
            // Before the start, a negative count still counts as open; after it, only a positive
            // count does.
            if (!ScopeHasStarted)
                return opendCount != null && opendCount != 0;

            return opendCount is > 0;
        }
    }

    public bool NeedsClosing => opened;
    public bool ScopeClosed => opendCount == 0;
}
