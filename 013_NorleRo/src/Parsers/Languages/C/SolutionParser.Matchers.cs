namespace NorleRo.Parsers.Languages.C
{
    public partial class SolutionParser
    {
        /// <summary>
        /// A matcher with a static TryAnalyze(expression, out TOutput) for a one-line declaration.
        /// </summary>
        interface ExpressionMatcher<TOutput>
        {
        }

        /// <summary>
        /// A matcher with a static TryAnalyze(scope, out TOutput) for a declaration with a body.
        /// </summary>
        interface ScopeMatcher<TOutput>
        {
        }
    }
}
