/*
 * Raises an event handler inside a newly started task so the caller does not wait for subscribers;
 * a null handler does nothing.
 */
namespace NorleRo.Threading
{
    public static class EventHandlerInvokeOnThread
    {
        public static void InvokeOnDedicatedThread<TEventArgs>(this EventHandler<TEventArgs> handler, object sender, TEventArgs eventArgs)
        {
            Task.Factory.StartNew(() => handler?.Invoke(sender, eventArgs));
        }
    }
}
