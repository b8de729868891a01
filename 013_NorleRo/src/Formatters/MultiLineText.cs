/*
 * Holds lines in the CompositeObject base and renders them joined by "\n"; the implicit conversion
 * lets Create hand back a string directly.
 */
using System.Runtime.CompilerServices;
using NorleRo.Classes;

namespace NorleRo.Formatters;

public class MultiLineText : CompositeObject<string>
{
    public static implicit operator string (MultiLineText text) => text.ToString();

    public static string Create(params string[] lines) => new MultiLineText(lines);

    public MultiLineText(params string[] lines) : base(lines) { }

    /// <summary>
    /// Only the lines that SelectValids yields from the predicate getters are kept.
    /// </summary>
    public MultiLineText(params PredicateGetter<string>[] maybeLines) : this(maybeLines.SelectValids().ToArray()) { }

    public MultiLineText() : base([]) { }

    public override string ToString()
    {
        return string.Join("\n", items);
    }
}
