/*
 * Lets one thread wait on a named step until another notifies it, in either order: a notify that
 * arrives first is remembered so the later Wait returns at once, and one arriving during a wait
 * releases the stored lock.
 */
namespace NorleRo.Threading
{
    public class SyncStep
    {
        Dictionary<string, SyncLock> locks = new Dictionary<string, SyncLock>();
        List<string> released = new List<string>();
        object syncObject = new object();

        public void Notify(string key)
        {
            lock (syncObject)
            {
                if (locks.TryGetValue(key, out var l))
                {
                    l.Release();
                    return;
                }
                released.Add(key);
            }
        }
        public void Wait(string key, uint Timeout = 0)
        {
            var self = Lock.Aquire;

            lock (syncObject)
            {
                if (released.Contains(key))
                    return;

                // Once a key has a registered lock, another Wait on it throws.
                if (locks.ContainsKey(key))
                    throw new Exception("Doublicate lock of " + key);

                locks.Add(key, self);
            }

            // A Timeout of 0 means waiting without limit.
            if (Timeout > 0)
                self.Wait(Timeout);
            else
                self.Wait();
        }
    }
}
