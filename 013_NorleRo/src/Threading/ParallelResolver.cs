/*
 * Lets callers wait until a key is marked resolved: AwaitResolve hands out a task backed by a
 * fresh semaphore stored under the key, and SetResolved releases every semaphore collected for
 * that key so far.
 */
using System.Threading;
using NorleRo.Extensions;

namespace NorleRo.Threading;

public class ParallelResolver<TKey>
{
    class awaiter
    {
        public class done { }

        public List<SemaphoreSlim> semaphores { get; set; } = new();
    }

    Dictionary<TKey, awaiter> currentAwaiters { get; } = new();



    public Task AwaitResolve(TKey key)
    {
        if (currentAwaiters.TryGetValue(key, out var resolved) && resolved is awaiter.done)
            return Task.CompletedTask;

        if (resolved == null)
            currentAwaiters
                .AddOrUpdate(key, new());

        // Each waiter gets its own semaphore starting at zero, so its task completes only after a
        // release.
        var semaphore = new SemaphoreSlim(0);
        currentAwaiters[key].semaphores.Add(semaphore);

        return semaphore.WaitAsync();
    }

    public void SetResolved(TKey key)
    {
        if (currentAwaiters.TryGetValue(key, out var resolved))
        {
            if (resolved is awaiter.done)
                return;

            foreach (var semaphore in resolved.semaphores)
                semaphore.Release();
        }
    }
}
