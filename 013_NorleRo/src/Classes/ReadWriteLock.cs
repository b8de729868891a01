/*
 * Wraps a ReaderWriterLockSlim so callers pass their work as a delegate, and the matching read or
 * write lock is held only for that call.
 */
using NorleRo.Interfaces;
using System.Threading;

namespace NorleRo.Classes;

public class ReadWriteLock
{
    /// <summary>
    /// Recursion support lets a thread that holds a lock enter it again, such as a write delegate
    /// calling a read method on the same object.
    /// </summary>
    private ReaderWriterLockSlim semaphore = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

    private int writer;
    private int reader;

    public void Read(Action action)
    {
        semaphore.EnterReadLock();
        reader++;
        try
        {
            action();
        }
        finally
        {
            // The lock is released even when the delegate throws, and the exception still reaches
            // the caller.
            semaphore.ExitReadLock();
            reader--;
        }
    }

    public TReturn Read<TReturn>(Func<TReturn> function)
    {
        semaphore.EnterReadLock();
        reader++;
        try
        {
            return function();
        }
        finally
        {
            semaphore.ExitReadLock();
            reader--;
        }
    }

    public void Write(Action action)
    {
        semaphore.EnterWriteLock();
        writer++;
        try
        {
            action();
        }
        finally
        {
            semaphore.ExitWriteLock();
            writer--;
        }
    }

    public TReturn Write<TReturn>(Func<TReturn> function)
    {
        semaphore.EnterWriteLock();
        writer++;
        try
        {
            return function();
        }
        finally
        {
            semaphore.ExitWriteLock();
            writer--;
        }
    }

}
