/*
 * Waits on the semaphore and returns a handle whose disposal releases it.
 */
using NorleRo.CleanUp;

namespace NorleRo.Threading;

public static class SempahoreExtensions
{
    public static IDisposable Access(this SemaphoreSlim self)
    {
        self.Wait();

        return Disposables
            .Do(() => self.Release());
    }
}
