/*
 * Holds a named Razor application's sources: required UI and Code parts and an optional CSS part.
 */
using NorleRo.Interfaces;

namespace NorleRo.Parsers.RazorPages;

public class RazorApplicationSource : Named
{
    public class App;

    public required SourceCode UI;
    public required SourceCode Code;
    public SourceCode? CSS = null;
}
