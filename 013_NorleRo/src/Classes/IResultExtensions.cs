
/*
 * Filters over IHasResult sequences: checks that every item succeeded, or keeps only the failed or
 * successful items. An empty sequence counts as all successful.
 */
namespace NorleRo.Classes;

public static class IResultExtensions
{
    public static bool AllSucces(this IEnumerable<IHasResult> self) => self.All(r => r.Success);

    public static IEnumerable<TResult> SelectFailures<TResult>(this IEnumerable<TResult> self) where TResult : IHasResult => self.Where(r => !r.Success);
    public static IEnumerable<TResult> SelectSuccesses<TResult>(this IEnumerable<TResult> self) where TResult : IHasResult => self.Where(r => r.Success);
}
