/*
 * Parses a bracketed, separated list of integers into a list, failing with the first bad element's
 * message if any element is not a number.
 */
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Parsers
{
    public static class CompositeParser
    {
        public static Parser<List<int>> IntArrayParser(string seperators, string arrayDelemiter = "[]{}()")
        {
            return new Parser<List<int>>(input =>
            {
                // Each delimiter is trimmed from both ends in turn, so "[1,2]" becomes "1,2";
                // delimiters inside the text stay.
                foreach (var c in arrayDelemiter)
                    input = input.Trim(c);

                var numbers = input
                    .Split(seperators.ToCharArray()).Parse(BaseTypeParser.IntParser); // return error if anything fails

                if (numbers.AnyFailed(out var error))
                    return error + "in Array";

                return IHasValueSelectorExtensions.SelectValues(numbers).ToList();

            });
        }
    }
}
