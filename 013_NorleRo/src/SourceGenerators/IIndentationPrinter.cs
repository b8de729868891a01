/*
 * Indented printing: one contract prints itself at a nesting level, and the other wraps given
 * inner text at a level.
 */
using NorleRo.Formating;
using NorleRo.Formatters;
using NorleRo.Parsers;
using NorleRo.Reflexion;
using NorleRo.StringFormating;

namespace NorleRo.SourceGenerators;

public interface IIndentationPrinter
{
    public string ToString(Int32 level);
}

public interface IIndentationScope
{
    public string ToString(Int32 level, String innerText);
}
