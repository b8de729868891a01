/*
 * Wraps a ManualResetEventSlim as a gate: blocked by default, Wait returns once Release opens it
 * and Block closes it again; struct copies share one event object.
 */
namespace NorleRo.Threading
{
    public struct SyncLock
    {
        ManualResetEventSlim sempahore = new ManualResetEventSlim();

        public SyncLock() : this(true) { }
        public SyncLock(bool intatiallyBlocked)
        {
            this.sempahore = new ManualResetEventSlim(!intatiallyBlocked);
        }

        public void Wait() => sempahore.Wait();

        public void Wait(uint Timeout) => sempahore.Wait((int)Timeout);
        public void Block() => sempahore.Reset();
        public void Release() => sempahore.Set();
    }
}
