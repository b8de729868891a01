namespace NorleRo.Threading;

/// <summary>
/// A lock with one slot that lets the waiters in in the order they called WaitOne.
/// </summary>
public class FifoSemaphore
{
    private readonly object gate = new();
    private long nextTicket;
    private long serving;

    public void WaitOne()
    {
        lock (gate)
        {
            var ticket = nextTicket++;
            while (ticket != serving)
                Monitor.Wait(gate);
        }
    }

    public void Release()
    {
        lock (gate)
        {
            serving++;
            Monitor.PulseAll(gate);
        }
    }
}
