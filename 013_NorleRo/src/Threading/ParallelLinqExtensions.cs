/*
 * Starts one task per element and awaits them together, returning results in source order once
 * every task has finished.
 */
namespace NorleRo.Threading;

public static class ParallelLinqExtensions
{
    public static async Task<IEnumerable<TResult>> SelectParallel<TSource, TResult>(this IEnumerable<TSource> self, Func<TSource, Task<TResult>> selector) =>
        await self
            .Select(selector)
            .Collect();

    public static async Task<IEnumerable<TValue>> Collect<TValue>(this IEnumerable<Task<TValue>> self)
    {
        self.AsParallel();

        return await Task.WhenAll(self);
    }
}
