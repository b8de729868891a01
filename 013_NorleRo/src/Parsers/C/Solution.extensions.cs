/*
 * Typed views of a Solution.File: each method narrows the file's Symbols to one kind,
 * Function.Implementation, Define, Field or Type, through SelectType.
 */
using NorleRo.Linq;

namespace NorleRo.Parsers.C;

public static class SolutionExtensions
{
    public static IEnumerable<Solution.Function.Implementation> Functions(this Solution.File self)
        => self.Symbols.SelectType<Solution.Function.Implementation>();

    public static IEnumerable<Solution.Define> Defines(this Solution.File self)
        => self.Symbols.SelectType<Solution.Define>();

    public static IEnumerable<Solution.Field> Fields(this Solution.File self)
        => self.Symbols.SelectType<Solution.Field>();

    public static IEnumerable<Solution.Type> TypeDefs(this Solution.File self)
        => self.Symbols.SelectType<Solution.Type>();
}
